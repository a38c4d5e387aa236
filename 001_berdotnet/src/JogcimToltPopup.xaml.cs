/*
 * A WPF dialog for moving EditableJogcimRecord rows between two caller-owned collections: an
 * available list (m_NemKivJogcim) and a selected list (m_KivJogcim). Each list is shown through
 * its default collection view. Sort choice, code-prefix jumping, word filtering on names and the
 * AlkmodhozRendelt filter all act on those views, while moves change the underlying collections.
 * The codes of the selected rows can be saved to an XML .bjc file tagged with the list year, code
 * and identifier. Loading a file first returns every row to the available list, then moves across
 * each record whose code the file names. The window is its own DataContext, and every move is made
 * in place on the caller's collections; OK and Cancel only set DialogResult.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using System.Windows.Data;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

namespace berdotnet
{
    public partial class JogcimToltPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the property setters below so that bindings resolved through DataContext =
        /// this refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";

        /// <summary>
        /// Both collections come from the caller and are changed in place. After the dialog closes,
        /// the caller sees every move, whichever button closed it.
        /// </summary>
        private ObservableCollection<EditableJogcimRecord> m_NemKivJogcim;
        private ObservableCollection<EditableJogcimRecord> m_KivJogcim;

        /// <summary>
        /// Both views stay null until a constructor assigns them, so every member that uses them
        /// depends on construction having finished.
        /// </summary>
        private ICollectionView m_NemKivJogcimsView = null;
        private ICollectionView m_KivJogcimsView = null;

        /// <summary>
        /// When true, the available view is filtered to rows whose AlkmodhozRendelt is "I"; see the
        /// CsakHozzarendelt setter.
        /// </summary>
        private bool m_CsakHozzarendelt = false;

        /// <summary>
        /// Sort choices for each list. Values 0, 1 and 2 match the Kod entries in Sorrendek. Any
        /// other value leaves the sort unchanged and gives an empty hint text.
        /// </summary>
        private short m_SorrendKiv = 0;
        private short m_SorrendNemKiv = 0;

        private string m_AlkKar;

        /// <summary>
        /// Backing fields for the bound search strings. The filter predicates and TextChanged
        /// handlers read the text boxes themselves, not these fields.
        /// </summary>
        private string m_KeresettNemKiv = string.Empty;
        private string m_KeresettKiv = string.Empty;

        /// <summary>
        /// Static and shared by every instance of the window. Its Kod values are the case labels
        /// used by SetOrderKiv, SetOrderNemKiv and the KeresSzoveg properties.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>
        {
            new KodTablaClass {Kod = 0, Nev="Rögzítési sorrend"},
            new KodTablaClass {Kod = 1, Nev="Jogcímkód"},
            new KodTablaClass {Kod = 2, Nev="Megnevezés"}
        };

        private bool m_KellAlkmodHozzarendelt = true;
        /// <summary>
        /// Becomes true only through the second constructor, which also supplies the list identity
        /// used by save and load.
        /// </summary>
        private bool m_KellJogcimMentes = false;

        /// <summary>
        /// Year, code and identifier of the list. Saving writes them as root attributes, and
        /// loading compares them with the file's attributes.
        /// </summary>
        private int m_ListaKod = 0;
        private string m_ListaAzon = string.Empty;
        private int m_ListaEv = 0;

        /// <summary>
        /// Used when there is no list identity: ListaEv and ListaKod stay 0, ListaAzon stays empty,
        /// and KellJogcimMentes stays false.
        /// </summary>
        public JogcimToltPopup(ObservableCollection<EditableJogcimRecord> NemKiv, ObservableCollection<EditableJogcimRecord> Kiv)
        {
            InitializeComponent();
            // All XAML bindings resolve against this window's own properties.
            DataContext = this;

            m_NemKivJogcim = NemKiv;
            m_KivJogcim = Kiv;

            // GetDefaultView returns the same view object for the same collection. Sorts and
            // filters set here therefore also apply to any other control bound to these
            // collections' default views.
            KivJogcimRecords = CollectionViewSource.GetDefaultView(m_KivJogcim);
            NemKivJogcimRecords = CollectionViewSource.GetDefaultView(m_NemKivJogcim);

        }

        /// <summary>
        /// Same setup as the first constructor, and it also records the list identity and turns on
        /// KellJogcimMentes.
        /// </summary>
        public JogcimToltPopup(ObservableCollection<EditableJogcimRecord> NemKiv, ObservableCollection<EditableJogcimRecord> Kiv, int ev, int lkod, string lazon)
        {
            InitializeComponent();
            DataContext = this;

            m_NemKivJogcim = NemKiv;
            m_KivJogcim = Kiv;

            KivJogcimRecords = CollectionViewSource.GetDefaultView(m_KivJogcim);
            NemKivJogcimRecords = CollectionViewSource.GetDefaultView(m_NemKivJogcim);

            m_KellJogcimMentes = true;

            m_ListaEv = ev;
            m_ListaKod = lkod;
            m_ListaAzon = lazon;
        }

        public ObservableCollection<EditableJogcimRecord> NemKivJogcim
        {
            get { return m_NemKivJogcim; }
        }

        public ObservableCollection<EditableJogcimRecord> KivJogcim
        {
            get { return m_KivJogcim; }
        }

        /// <summary>
        /// The setter only swaps the view and notifies; it does not carry over the sort or filter
        /// of the previous view.
        /// </summary>
        public ICollectionView NemKivJogcimRecords
        {
            get { return m_NemKivJogcimsView; }
            set
            {
                m_NemKivJogcimsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NemKivJogcimRecords"));
                }
            }
        }

        public bool KellAlkmodHozzarendelt
        {
            get { return m_KellAlkmodHozzarendelt; }
            set
            {
                // The early return avoids raising PropertyChanged when the value has not changed,
                // so bound controls do not loop.
                if (m_KellAlkmodHozzarendelt == value)
                    return;

                m_KellAlkmodHozzarendelt = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KellAlkmodHozzarendelt"));
                }
            }
        }

        public bool KellJogcimMentes
        {
            get { return m_KellJogcimMentes; }
            set
            {
                if (m_KellJogcimMentes == value)
                    return;

                m_KellJogcimMentes = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KellJogcimMentes"));
                }
            }
        }

        public string ListaAzon
        {
            get
            {
                return m_ListaAzon;
            }
            set
            {
                m_ListaAzon = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ListaAzon"));
            }
        }

        public int ListaKod
        {
            get
            {
                return m_ListaKod;
            }
            set
            {
                m_ListaKod = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ListaKod"));
            }
        }

        public int ListaEv
        {
            get
            {
                return m_ListaEv;
            }
            set
            {
                m_ListaEv = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ListaEv"));
            }
        }

        public ICollectionView KivJogcimRecords
        {
            get { return m_KivJogcimsView; }
            set
            {
                m_KivJogcimsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivJogcimRecords"));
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
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// Switching on installs SzurtFilterRecords on the available view, and switching off clears
        /// that view's filter entirely. Both assignments replace any name filter set by
        /// NemKivSetFilter. A later name search replaces this filter in turn while
        /// m_CsakHozzarendelt stays true.
        /// </summary>
        public bool CsakHozzarendelt
        {
            get
            {
                return m_CsakHozzarendelt;
            }
            set
            {
                if (m_CsakHozzarendelt == value)
                    return;

                m_CsakHozzarendelt = value;

                if (value)
                    NemKivJogcimRecords.Filter = SzurtFilterRecords;
                else
                    NemKivJogcimRecords.Filter = null;

                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CsakHozzarendelt"));
            }
        }

        public string AlkKar
        {
            get
            {
                return m_AlkKar;
            }
            set
            {
                m_AlkKar = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AlkKar"));
            }
        }

        /// <summary>
        /// Applies whatever is in m_SorrendKiv when the handler runs; the SorrendKiv setter itself
        /// does not re-sort.
        /// </summary>
        private void sorrendKivCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrderKiv();
        }

        private void sorrendNemKivCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrderNemKiv();
        }

        /// <summary>
        /// Maps the choice to one ascending sort key: 0 sorts by JogSorrend, 1 by JogcimKod, 2 by
        /// JogMegnev. Other values leave the existing sort in place.
        /// </summary>
        private void SetOrderNemKiv()
        {
            switch (m_SorrendNemKiv)
            {
                case 0:
                    // Clearing first ensures the view has a single sort key instead of adding to
                    // earlier ones.
                    NemKivJogcimRecords.SortDescriptions.Clear();
                    NemKivJogcimRecords.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
                    break;

                case 1:
                    NemKivJogcimRecords.SortDescriptions.Clear();
                    NemKivJogcimRecords.SortDescriptions.Add(new SortDescription("JogcimKod", ListSortDirection.Ascending));
                    break;

                case 2:
                    NemKivJogcimRecords.SortDescriptions.Clear();
                    NemKivJogcimRecords.SortDescriptions.Add(new SortDescription("JogMegnev", ListSortDirection.Ascending));
                    break;
            }
        }

        private void SetOrderKiv()
        {
            switch (m_SorrendKiv)
            {
                case 0:
                    KivJogcimRecords.SortDescriptions.Clear();
                    KivJogcimRecords.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
                    break;

                case 1:
                    KivJogcimRecords.SortDescriptions.Clear();
                    KivJogcimRecords.SortDescriptions.Add(new SortDescription("JogcimKod", ListSortDirection.Ascending));
                    break;

                case 2:
                    KivJogcimRecords.SortDescriptions.Clear();
                    KivJogcimRecords.SortDescriptions.Add(new SortDescription("JogMegnev", ListSortDirection.Ascending));
                    break;
            }
        }

        /// <summary>
        /// Also raises the change for KeresSzovegKiv, because the search hint text is derived from
        /// this value.
        /// </summary>
        public short SorrendKiv
        {
            get
            {
                return m_SorrendKiv;
            }
            set
            {
                m_SorrendKiv = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SorrendKiv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzovegKiv"));
                }
            }
        }

        /// <summary>
        /// Same as SorrendKiv, but for the available list and its hint text KeresSzovegNemKiv.
        /// </summary>
        public short SorrendNemKiv
        {
            get
            {
                return m_SorrendNemKiv;
            }
            set
            {
                m_SorrendNemKiv = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SorrendNemKiv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzovegNemKiv"));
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

        /// <summary>
        /// Hint text for the search box. Choices 0 and 1 both give a code hint because the
        /// TextChanged handler searches by code prefix in both cases.
        /// </summary>
        public string KeresSzovegKiv
        {
            get
            {
                switch (m_SorrendKiv)
                {
                    case 0:
                        {
                            return "Jogcím kódra";
                        }
                    case 1:
                        {
                            return "Keresés a jogcím kódra";
                        }
                    case 2:
                        {
                            return "Keresés a megnevezésre";
                        }
                    default:
                        return "";
                }
            }
        }

        public string KeresSzovegNemKiv
        {
            get
            {
                switch (m_SorrendNemKiv)
                {
                    case 0:
                        {
                            return "Jogcím kódra";
                        }
                    case 1:
                        {
                            return "Keresés a jogcím kódra";
                        }
                    case 2:
                        {
                            return "Keresés a megnevezésre";
                        }
                    default:
                        return "";
                }
            }
        }

        public string KeresettNemKiv
        {
            get
            {
                return m_KeresettNemKiv;
            }
            set
            {
                m_KeresettNemKiv = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettNemKiv"));
                }
            }
        }

        public string KeresettKiv
        {
            get
            {
                return m_KeresettKiv;
            }
            set
            {
                m_KeresettKiv = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettKiv"));
                }
            }
        }

        /// <summary>
        /// Behaviour depends on the sort choice. With 0 or 1, the handler jumps to the first row in
        /// view order whose code starts with the typed text. With 2, it filters the view by words
        /// in the name. Empty text does nothing, so the previous current row or filter stays as it
        /// was.
        /// </summary>
        private void KivJogcimKeresTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {
            string keresett = (sender as TextBox).Text;

            if (keresett != "")
            {
                switch (m_SorrendKiv)
                {
                    case 0:
                    case 1:
                        {
                            // Walks the view rather than the collection, so the first match
                            // follows the current sort and skips rows hidden by a filter.
                            foreach (EditableJogcimRecord cs in KivJogcimRecords)
                            {
                                // Case-insensitive prefix test. For input "ab" and code "ABC1",
                                // Substring(0, min(2, 4)) is "AB", which matches "AB". For code
                                // "A" the substring is "A", which does not equal "AB", so codes
                                // shorter than the input never match.
                                if (cs.JogcimKod.Substring(0, Math.Min(keresett.Length, cs.JogcimKod.Length)).ToUpper() == keresett.ToUpper())
                                {
                                    KivJogcimRecords.MoveCurrentTo(cs);

                                    // Scrolling only happens if the grid selection has followed
                                    // the view's current item.
                                    if (KivJogcimDataGrid.SelectedItem != null)
                                        KivJogcimDataGrid.ScrollIntoView(KivJogcimDataGrid.SelectedItem);

                                    break;
                                }
                            }
                            break;
                        }
                    case 2:
                        {
                            // Each keystroke re-installs the filter, which then reads the text box
                            // content again.
                            KivSetFilter();

                            break;
                        }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of KivJogcimKeresTextBox_TextChanged for the available list, using
        /// m_SorrendNemKiv and the available grid.
        /// </summary>
        private void NemKivJogcimKeresTextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {
            string keresett = (sender as TextBox).Text;

            if (keresett != "")
            {
                switch (m_SorrendNemKiv)
                {
                    case 0:
                    case 1:
                        {
                            foreach (EditableJogcimRecord cs in NemKivJogcimRecords)
                            {
                                if (cs.JogcimKod.Substring(0, Math.Min(keresett.Length, cs.JogcimKod.Length)).ToUpper() == keresett.ToUpper())
                                {
                                    NemKivJogcimRecords.MoveCurrentTo(cs);

                                    if (NemKivJogcimDataGrid.SelectedItem != null)
                                        NemKivJogcimDataGrid.ScrollIntoView(NemKivJogcimDataGrid.SelectedItem);

                                    break;
                                }
                            }
                            break;
                        }
                    case 2:
                        {
                            NemKivSetFilter();

                            break;
                        }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Clearing and then assigning a new predicate makes the view run the predicate over every
        /// row again with the current text. This replaces any other filter on the view.
        /// </summary>
        private void KivSetFilter()
        {
            KivJogcimRecords.Filter = null;
            KivJogcimRecords.Filter = new Predicate<object>(KivNevreSzurtFilterRecords);
        }

        private void NemKivSetFilter()
        {
            NemKivJogcimRecords.Filter = null;
            NemKivJogcimRecords.Filter = new Predicate<object>(NemKivNevreSzurtFilterRecords);
        }

        /// <summary>
        /// Returns true for every row unless sorrend is 2. In that case, each non-blank
        /// space-separated word of s must appear somewhere in the lower-cased JogMegnev, in any
        /// order. For example, "gyerek beteg" matches the name "Beteg gyerek ellátás", but "gyerek
        /// szabadság" does not.
        /// </summary>
        private bool NevreSzur(object obj, string s, short sorrend)
        {
            EditableJogcimRecord cs = obj as EditableJogcimRecord;
            bool itt = true;
            if (sorrend == 2)
            {
                /*
                 * A megnevezes mezőn emberi keresést fogok definiálni, 
                 * ami azt jelenti hogy szóközönként is figyelembe
                 * fogja venni a keresési feltételeket, bármelyik sorrendben,
                 * ha meg van a kereset string-jében akkor a rekord talált
                 * 
                 * pl.:  gyerek beteg
                 */

                if (string.IsNullOrWhiteSpace(s))
                {
                    return true;
                }

                // Splitting on single spaces yields empty parts for repeated spaces; the loop
                // skips those.
                string[] SzoKozok = s.Split(new Char[] { ' ' });

                itt = false;

                // Only the name is lower-cased once here; each search word is lower-cased inside
                // the loop.
                string temp = cs.JogMegnev.ToLower();

                foreach (var sk in SzoKozok)
                {
                    if (string.IsNullOrWhiteSpace(sk))
                        continue;

                    // A plain substring test, so "bet" also matches inside a longer word.
                    if (temp.IndexOf(sk.AllTrim().ToLower()) != -1)
                    {
                        //talált
                        itt = true;
                    }
                    else
                    {
                        //nem talált
                        itt = false;
                        // The first missing word decides the result; later words are not checked.
                        break;
                    }
                }
            }
            return itt;
        }

        /// <summary>
        /// Reads the text box and sort choice at evaluation time. If the sort choice is later
        /// changed away from 2, the filter stays attached but lets every row through.
        /// </summary>
        private bool KivNevreSzurtFilterRecords(object obj)
        {
            EditableJogcimRecord cs = obj as EditableJogcimRecord;
            bool itt = true;
            string keresett = KeresKivTextBox.Text;

            if (itt)
            {
                itt = NevreSzur(obj, keresett, m_SorrendKiv);
            }
            return itt;
        }

        /// <summary>
        /// Same as KivNevreSzurtFilterRecords, but for the available list's text box and sort
        /// choice.
        /// </summary>
        private bool NemKivNevreSzurtFilterRecords(object obj)
        {
            EditableJogcimRecord cs = obj as EditableJogcimRecord;
            bool itt = true;
            string keresett = KeresNemKivTextBox.Text;

            if (itt)
            {
                itt = NevreSzur(obj, keresett, m_SorrendNemKiv);
            }
            return itt;
        }

        /// <summary>
        /// Only closes the dialog. Moves already made in the shared collections are not undone.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void RendbenButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void HozzaAdButton_Click(object sender, RoutedEventArgs e)
        {
            HozzaAd();
        }

        /// <summary>
        /// Moves the current row of the available view to the end of the selected collection. The
        /// row's position in the selected view is then set by that view's sort.
        /// </summary>
        private void HozzaAd()
        {
            if (NemKivJogcimRecords.CurrentItem != null)
            {
                EditableJogcimRecord r = (EditableJogcimRecord)NemKivJogcimRecords.CurrentItem;

                // Removal must come first so the record is never in both collections at once.
                m_NemKivJogcim.Remove(r);
                m_KivJogcim.Add(r);

                KivJogcimRecords.MoveCurrentTo(r);

                // This relies on the grid selection already following the MoveCurrentTo call
                // above. If nothing is selected, no scrolling is done.
                if (KivJogcimDataGrid.SelectedItem != null)
                    KivJogcimDataGrid.ScrollIntoView(KivJogcimDataGrid.SelectedItem);
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            Vissza();
        }

        /// <summary>
        /// Reverse of HozzaAd: moves the current row of the selected view back into the available
        /// collection and makes it current there.
        /// </summary>
        private void Vissza()
        {
            if (KivJogcimRecords.CurrentItem != null)
            {
                EditableJogcimRecord r = (EditableJogcimRecord)KivJogcimRecords.CurrentItem;

                m_KivJogcim.Remove(r);
                m_NemKivJogcim.Add(r);

                NemKivJogcimRecords.MoveCurrentTo(r);

                if (NemKivJogcimDataGrid.SelectedItem != null)
                    NemKivJogcimDataGrid.ScrollIntoView(NemKivJogcimDataGrid.SelectedItem);
            }
        }

        private void OsszesAdButton_Click(object sender, RoutedEventArgs e)
        {
            // This loop goes through the underlying list, so rows hidden by a filter are added to
            // the selected list as well before the Clear below empties the available list.
            foreach (EditableJogcimRecord r in m_NemKivJogcim)
            {
                // Rows are appended in the available collection's own order, not the view's sort
                // order.
                m_KivJogcim.Add(r);
            }

            m_NemKivJogcim.Clear();
        }

        private void OsszesVisszaButton_Click(object sender, RoutedEventArgs e)
        {
            // The same applies in this direction: rows hidden by a filter on the selected view are
            // moved back as well before the underlying collection is cleared.
            foreach (EditableJogcimRecord r in m_KivJogcim)
            {
                m_NemKivJogcim.Add(r);
            }

            m_KivJogcim.Clear();
        }

        private void NemKivJogcimDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            HozzaAd();
        }

        private void KivJogcimDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Vissza();
        }

        /// <summary>
        /// Used only by the CsakHozzarendelt setter. Anything that is not an EditableJogcimRecord
        /// is hidden.
        /// </summary>
        private bool SzurtFilterRecords(object obj)
        {
            EditableJogcimRecord record = obj as EditableJogcimRecord;

            return record != null && record.AlkmodhozRendelt == "I";
        }

        /// <summary>
        /// Asks for a .bjc file and loads it with JogcimBeolvas. If the chosen path no longer
        /// exists, nothing happens.
        /// </summary>
        private void BetoltesButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Jogcím kijelölés visszatöltése";
            dlg.Filter = "Infotéka elmentett jogcímek (*.bjc)|*.bjc";

            if (dlg.ShowDialog() == true)
            {
                string s = dlg.FileName;

                string er = string.Empty;

                if (File.Exists(s))
                {
                    // On false, er holds the reason if one was set. A cancelled confirmation
                    // inside JogcimBeolvas leaves er empty, so the box shows no detail line.
                    if (!JogcimBeolvas(s, ref er))
                    {
                        MessageBox.Show("Hiba történt a jogcímek betöltése közben!" + Environment.NewLine + er, "Hiba",
                            MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the selected codes to a .bjc file chosen by the user and reports success or
        /// failure in a message box.
        /// </summary>
        private void MentesButton_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Kijelölt jogcímek mentése";
            dlg.InitialDirectory = prgvar.ListaDirCeg;
            // The default name is built by plain concatenation with prgvar.ListaDirCeg, so that
            // value must end with a path separator for the file to land inside it. With code 12
            // and identifier "A1", the name ends "Kijelölt jogcímek_12_A1.bjc". An empty
            // identifier gives "Kijelölt jogcímek_12.bjc".
            dlg.FileName = prgvar.ListaDirCeg + "Kijelölt jogcímek_" + m_ListaKod.ToString() + (string.IsNullOrWhiteSpace(m_ListaAzon) ? "" : "_" + m_ListaAzon) + ".bjc";
            dlg.Filter = "Infotéka elmentett jogcímek (*.bjc)|*.bjc";

            if (dlg.ShowDialog() == true)
            {
                string s = dlg.FileName;

                string er = string.Empty;

                if (JogcimMentes(s, ref er))
                {
                    MessageBox.Show("A jogcímek mentése sikeresen megtörtént.", "Információ",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show("Hiba történt a jogcímek mentése közben!" + Environment.NewLine + er, "Hiba",
                            MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Writes an XML file with the list identity on the root and one jc element per selected
        /// record. Any exception is caught, its message is copied into errmess, and false is
        /// returned; errmess is untouched on success.
        /// </summary>
        private bool JogcimMentes(string filename, ref string errmess)
        {
            bool be = true;
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode docNode = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                doc.AppendChild(docNode);

                // The root element name and attribute names here are exactly what JogcimBeolvas
                // checks on load.
                XmlNode ber_elt_jc = doc.CreateElement("minovel_ber_eltett_jogcim");
                XmlAttribute evAttr = doc.CreateAttribute("ev");
                evAttr.Value = m_ListaEv.ToString();
                ber_elt_jc.Attributes.Append(evAttr);

                XmlAttribute kodAttr = doc.CreateAttribute("kod");
                kodAttr.Value = m_ListaKod.ToString();
                ber_elt_jc.Attributes.Append(kodAttr);

                XmlAttribute azonAttr = doc.CreateAttribute("azon");
                azonAttr.Value = m_ListaAzon;
                ber_elt_jc.Attributes.Append(azonAttr);

                doc.AppendChild(ber_elt_jc);

                // Rows are written in the collection's order, not the view's sort order. Only the
                // code is stored, so loading can only pick records by code.
                foreach (EditableJogcimRecord r in m_KivJogcim)
                {
                    XmlNode jogc = doc.CreateElement("jc");
                    XmlAttribute jogcKodAttr = doc.CreateAttribute("kod");
                    jogcKodAttr.Value = r.JogcimKod;
                    jogc.Attributes.Append(jogcKodAttr);
                    ber_elt_jc.AppendChild(jogc);
                }

                // Save the document to a file and auto-indent the output.
                doc.Save(filename);
            }
            catch (Exception error)
            {
                errmess = error.Message;
                be = false;
            }
            return be;
        }

        /// <summary>
        /// Validates the root name and its ev, kod and azon attributes, asking for confirmation on
        /// year or list mismatch. It then moves every selected row back and re-selects the records
        /// named by the file. Exceptions, including XML parse errors from XDocument.Load, are
        /// caught into errmess and return false.
        /// </summary>
        private bool JogcimBeolvas(string filename, ref string errmess)
        {
            bool be = true;
            XDocument xml;

            try
            {
                xml = XDocument.Load(filename);
                if (xml != null)
                {
                    XElement rootEl = xml.Root;
                    if (rootEl == null)
                    {
                        errmess = "A kiválasztott állomány nem tartalmaz a Ber.NET programhoz mentett jogcímeket.";
                        return false;
                    }
                    else
                    {
                        if (rootEl.Name != "minovel_ber_eltett_jogcim")
                        {
                            errmess = "A kiválasztott állomány nem tartalmaz a Ber.NET programhoz mentett jogcímeket.";
                            return false;
                        }
                        else
                        {
                            // All three attributes are required. If any is missing, the file is
                            // rejected before the collections are touched.
                            if ((rootEl.Attribute("ev") != null) && rootEl.Attribute("kod") != null && rootEl.Attribute("azon") != null)
                            {
                                // A year mismatch only asks. OK continues the load, and Cancel
                                // stops it with errmess left unchanged.
                                if (rootEl.Attribute("ev").Value != m_ListaEv.ToString())
                                {
                                    if (MessageBox.Show("A kiválasztott állomány nem a lista évéhez kapcsolódó adatokat tartalmaz. Szeretné visszatölteni?",
                                        "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                                    {
                                        be = false;
                                    }
                                }

                                if (be)
                                {
                                    // Checked only if the year question did not cancel. Either a
                                    // code or an identifier difference triggers the question,
                                    // which names the file's identifier.
                                    if (rootEl.Attribute("kod").Value != m_ListaKod.ToString() || rootEl.Attribute("azon").Value != m_ListaAzon)
                                    {
                                        if (MessageBox.Show($"A jogcímek nem a kiválasztott listából lettek lementve, hanem a {rootEl.Attribute("azon").Value} azonosítójú listából. Szeretné visszatölteni?",
                                           "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                                        {
                                            be = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                errmess = "A kiválasztott állomány nem tartalmazza a visszatöltéshez szükséges adatokat";
                                be = false;
                            }

                            // Everything above leaves the collections untouched, so an early
                            // return here changes nothing.
                            if (!be)
                            {
                                return be;
                            }

                            // The current selection is discarded first, so the result holds only
                            // records named by the file.
                            foreach (EditableJogcimRecord r in m_KivJogcim)
                            {
                                m_NemKivJogcim.Add(r);
                            }
                            m_KivJogcim.Clear();

                            IEnumerable<XElement> jogcekkodok = from cs in rootEl.Elements("jc") select cs;
                            foreach (XElement node in jogcekkodok)
                            {
                                // A jc element without a kod attribute makes this line throw. By
                                // then the selected list has already been emptied, and the outer
                                // catch returns false with the collections in that state.
                                string cscsatolnev = node.Attribute("kod").Value;
                                if (cscsatolnev == null)
                                    continue;

                                EditableJogcimRecord kivjogc = null;
                                // Takes the first available record with an exactly equal,
                                // case-sensitive code. Because a matched record leaves the
                                // available list, a repeated code in the file finds nothing the
                                // second time unless the list holds duplicates.
                                foreach (EditableJogcimRecord cs in m_NemKivJogcim)
                                {
                                    if (cs.JogcimKod == cscsatolnev)
                                    {
                                        kivjogc = cs;
                                        break;
                                    }
                                }

                                // Codes with no matching record are skipped silently. The selected
                                // list ends up in file order; for example, codes "B" then "A" are
                                // added as B, A.
                                if (kivjogc != null)
                                {
                                    m_NemKivJogcim.Remove(kivjogc);
                                    m_KivJogcim.Add(kivjogc);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                errmess = excp.Message;
                be = false;
            }

            return be;
        }
    }
}
