/*
 * Lets the user browse, search, filter, create, edit and delete the Bexsor rows of one
 * EditableKexfejRecord. Each row is wrapped in an EditableKexsorRecord and shown in a data grid
 * through a default collection view. The constructor builds one expression evaluator with three
 * interpreters that share a BerKifejezesParameter set to the header's year, opens the header's
 * template, and then loads the rows. Every record created later gets that same evaluator and
 * BerCsvcreate instance. Editing follows a BeginEdit step, then either TarolButton_Click stores
 * the record through BexsorMuv or MegsemButton_Click calls CancelEdit, and Edital stops grid
 * selection from replacing the record in between. Child rows point to their parent through
 * SzuloRange and are kept in the parent record's own collection, not in the top-level list. Modal
 * dialogs edit formulas, pick variables or copy formulas in, and their Closed handlers write the
 * results back.
 */
using System;
using alteto;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for ListaParameterWindow.xaml
    /// </summary>
    public partial class ListaParameterWindow : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Data provider passed in by the caller. It is used to load, store and delete rows, and it
        /// is handed to every record and child dialog created here.
        /// </summary>
        berdataprovider dbclient = null;
        /// <summary>
        /// Backing list for the grid, holding top-level rows only; child rows live inside their
        /// parent record's AlarendeltRangek.
        /// </summary>
        private ObservableCollection<EditableKexsorRecord> m_Kexsors;
        /// <summary>
        /// Default view over m_Kexsors. Its CurrentItem is the selected top-level row, and the
        /// filter toggle is applied to it.
        /// </summary>
        private ICollectionView m_KexsorsView = null;
        private BerKifejezesKiertekelo.BerKifejezesParameter m_BerPar = null;
        private KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;
        /// <summary>
        /// Opened on the header's template file in the constructor and shared by every
        /// EditableKexsorRecord this window creates.
        /// </summary>
        private BerCsvcreate exc = null;
        private EditableKexfejRecord m_Kexfej = null;
        private bool m_Edital = false;
        private string tpath;
        /// <summary>
        /// Static, so it is shared by all instances of this window; each new window overwrites it
        /// with the sheet list of its own template.
        /// </summary>
        private static List<KodTablaClass> m_Munkafuzetek = new List<KodTablaClass>();
        private bool m_RangeNameFocused;
        /// <summary>
        /// Items for the range-name combo; once RangekTolt has run, its first entry is an empty
        /// string.
        /// </summary>
        private ObservableCollection<string> m_Rangek;
        /// <summary>
        /// The record bound to the detail panel. It may be a grid row, a child row, or a new record
        /// that is not yet stored and not in any list.
        /// </summary>
        private EditableKexsorRecord m_KexsorRecord;
        private bool m_VanAlarendelt;
        /// <summary>
        /// Search mode code; KeresSzoveg and the text-changed handler also handle 0, which
        /// KeresesFajtak does not offer.
        /// </summary>
        private short m_KeresesFajta = 1;
        private string m_Keresett = string.Empty;
        private bool m_Szures = false;
        /// <summary>
        /// Number of validation errors currently reported by bound controls; Tarolhat is true only
        /// while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// This and the next three fields keep the variable picker's sort, tab and tree position
        /// between openings, so the popup reopens where it was left.
        /// </summary>
        private short m_ValtKivalSorrend = 0;
        private short m_ValtKivalSorrendTovabbi = 0;
        private short m_ValtKivalTab = 0;
        private string m_ValtKivalTreeItem = string.Empty;

        /// <summary>
        /// Choices for the search-mode combo; each Kod matches a case of m_KeresesFajta.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_KeresesFajtak =
            new ObservableCollection<KodTablaClass>()
            {
                new KodTablaClass() { Kod = 1, Nev = "Range keresése" },
                new KodTablaClass() { Kod = 2, Nev = "Keresés tetszőleges kifejezésre " }
            };

        public event PropertyChangedEventHandler PropertyChanged;

        public ListaParameterWindow(berdataprovider DBClient, EditableKexfejRecord exfej)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this window's own properties.
            this.DataContext = this;
            dbclient = DBClient;
            m_Kexfej = exfej;
            //globkifkiert 
            m_BerPar = new BerKifejezesKiertekelo.BerKifejezesParameter(dbclient);
            // The three interpreters registered below all share m_BerPar, so the dates and globals
            // set on it afterwards are visible to every one of them.
            m_KifKiert = new KifejezesKiertekeloLib.KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerOtherTokenErtelmezo(m_BerPar));
            // All three dates fall in January of the header's year; for Ev 2020 they are
            // 2020-01-31, 2020-01-01 and 2020-01-31.
            m_BerPar.Szamfejtdat = new DateTime(Convert.ToInt32(m_Kexfej.Ev),1,31);
            m_BerPar.Datumtol = new DateTime(Convert.ToInt32(m_Kexfej.Ev), 1, 1);
            m_BerPar.Datumig = new DateTime(Convert.ToInt32(m_Kexfej.Ev), 1, 31);
            // Runs only after the three dates are assigned.
            m_BerPar.GlobalisValtozoTolt();
            //Excel dll osztály létrehozása a szükséges munkafüzettel
            exc = new BerCsvcreate(mproc.ParameterezoTemplatePath() + m_Kexfej.Sablonnev, "");
            m_Kexsors = new ObservableCollection<EditableKexsorRecord>();
            // Placeholder record, so the detail panel has an object to bind to before any row is
            // selected.
            m_KexsorRecord = new EditableKexsorRecord(dbclient, m_KifKiert, exc);
            m_KexsorRecord.Osszesit = exfej.Osszesit;
            m_KexsorRecord.KexFejId = exfej.KexFejId;
            tpath = mproc.ParameterezoTemplatePath();
            // Sheet list is read from the same template path that exc was opened on.
            m_Munkafuzetek = exceltools.GetDefinedWorksheetNames(tpath + exfej.Sablonnev);
            m_KexsorRecord.Munkafuzetek.Clear();
            foreach (KodTablaClass item in m_Munkafuzetek)
            {
                m_KexsorRecord.Munkafuzetek.Add(item);
            }
            m_Rangek = new ObservableCollection<string>();
            // A null aktrec makes the first row current.
            LoadDataToGrid(m_Kexfej.KexFejId, null);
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
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
                }
            }
        }

        /// <summary>
        /// The setter also raises VanKeplet, because a new view may hold a different number of
        /// rows.
        /// </summary>
        public ICollectionView KexsorRecords
        {
            get
            {
                return m_KexsorsView;
            }
            set
            {
                m_KexsorsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KexsorRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKeplet"));
                }
            }
        }

        /// <summary>
        /// Counts only top-level rows in m_Kexsors; child rows and the view's filter do not affect
        /// it.
        /// </summary>
        public bool VanKeplet
        {
            get
            {
                if (m_Kexsors == null) return false;
                return m_Kexsors.Count > 0;
            }
        }

        public bool VanAlarendelt
        {
            get
            {
                return m_VanAlarendelt;
            }
            set
            {
                // No notification is raised when the value does not change.
                if (m_VanAlarendelt == value) return;
                m_VanAlarendelt = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("VanAlarendelt"));
                }
            }
        }

        public bool Edital
        {
            get
            {
                return m_Edital;
            }
            set
            {
                m_Edital = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Edital"));
                }
            }
        }
        
        public bool RangeNameFocused
        {
            get
            {
                return m_RangeNameFocused;
            }
            set
            {
                m_RangeNameFocused = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RangeNameFocused"));
                }
            }
        }
        /// <summary>
        /// Read-only; Validation_Error raises its change notification whenever the error count
        /// moves.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }
        public EditableKexsorRecord KexsorRecord
        {
            get
            {
                return m_KexsorRecord;
            }
            set
            {
                if (m_KexsorRecord == value) return;
                m_KexsorRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KexsorRecord"));
                }
            }
        }

        public ObservableCollection<string> Rangek
        {
            get
            {
                return m_Rangek;
            }
            set
            {
                m_Rangek = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Rangek"));
                }
            }
        }

        /// <summary>
        /// Returns the static list, so it reflects the template of the most recently opened window.
        /// </summary>
        public List<KodTablaClass> Munkafuzetek
        {
            get
            {
                return m_Munkafuzetek;
            }
        }

        /// <summary>
        /// After loading, a left-button press anywhere on the window surface starts a drag of the
        /// window.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Drag&drop mód megvalósítása (Különben csak a rendszer ablak rákattintásaként értelmezi)
            this.MouseLeftButtonDown += delegate { this.DragMove(); };
        }

        /// <summary>
        /// Ignored while Edital is true, so a record being edited is not swapped for another grid
        /// row mid-edit.
        /// </summary>
        private void KexsorDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((KexsorRecords != null) && (!m_Edital))
            {
                if (KexsorRecords.CurrentItem != null)
                {
                    KexsorRecord = (EditableKexsorRecord)KexsorRecords.CurrentItem;
                    // Copies the row's child flag so child-related controls follow the selection.
                    VanAlarendelt = KexsorRecord.VanAlarendelt;
                }
            }
        }

        /// <summary>
        /// Rebuilds the top-level list from the database and makes aktrec's row current again,
        /// matched by RangeId, or the first row if aktrec is null or not found.
        /// </summary>
        private void LoadDataToGrid(int kexfejid, EditableKexsorRecord aktrec)
        {
            m_Kexsors.Clear();
            List<Bexsor> kexsorok = dbclient.GetAllBexsor(kexfejid, "");
            foreach (Bexsor item in kexsorok)
            {
                // Every loaded record gets the shared evaluator and workbook plus the header's
                // Osszesit value.
                EditableKexsorRecord rec = new EditableKexsorRecord(dbclient, item, m_KifKiert, exc);
                rec.Osszesit = m_Kexfej.Osszesit;
                m_Kexsors.Add(rec);
            }
            // Goes through the setter, so KexsorRecords and VanKeplet notifications fire.
            KexsorRecords = CollectionViewSource.GetDefaultView(m_Kexsors);
            KexsorRecords.Refresh();
            if (aktrec == null) KexsorRecords.MoveCurrentToFirst();
            else
            {
                bool folytat = false;
                // Enumerates the view, not the list, so a row hidden by the active filter cannot
                // be matched and the first visible row becomes current instead.
                foreach (EditableKexsorRecord item in KexsorRecords)
                {
                    if (item.RangeId == aktrec.RangeId)
                    {
                        KexsorRecords.MoveCurrentTo(item);
                        folytat = true;
                        break;
                    }
                }
                if (!folytat) KexsorRecords.MoveCurrentToFirst();
            }
        }

        public short KeresesFajta
        {
            get
            {
                return m_KeresesFajta;
            }
            set
            {
                // The label, the free-search flag and the button text all depend on the mode, so
                // their notifications are raised here too.
                m_KeresesFajta = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresesFajta"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzabadKereses"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresGombSzoveg"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> KeresesFajtak
        {
            get
            {
                return m_KeresesFajtak;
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

        public string KeresSzoveg
        {
            get
            {
                switch (m_KeresesFajta)
                {
                    case 0:
                        return "Keresés munkafüzetre";
                    case 1:
                        return "Keresés range névre";
                    case 2:
                        return "Keresés tetszőleges kifejezésre";
                    default:
                        return "";
                }
            }
        }
        
        /// <summary>
        /// Jumps to the first row, in view order, whose sheet name (mode 0) or range name (mode 1)
        /// starts with the typed text, ignoring case. Typing "ab" matches "ABC1". A name shorter
        /// than the text, such as "A" against "AB", is cut to its own length and does not match.
        /// Empty text and mode 2 move nothing.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Ha képernyőn található szöveggel megegyező munkafüzetre keresünk, akkor arra léptet a DataGrid-ben   
            string szoveg = (sender as TextBox).Text;
            if (szoveg != "")
            {
                switch (m_KeresesFajta)
                {
                    case 0:
                        foreach (EditableKexsorRecord item in KexsorRecords)
                        {
                            if (item.MunkafuzetNev.Substring(0, Math.Min(szoveg.Length, item.MunkafuzetNev.Length)).ToUpper() == szoveg.ToUpper())
                            {
                                KexsorRecords.MoveCurrentTo(item);
                                // Scrolls to the grid's selected item after the view's current
                                // item has moved.
                                KexsorDataGrid.ScrollIntoView(KexsorDataGrid.SelectedItem);
                                break;
                            }

                        }
                        break;
                    case 1:
                        foreach (EditableKexsorRecord item in KexsorRecords)
                        {
                            if (item.RangeName.Substring(0, Math.Min(szoveg.Length, item.RangeName.Length)).ToUpper() == szoveg.ToUpper())
                            {
                                KexsorRecords.MoveCurrentTo(item);
                                KexsorDataGrid.ScrollIntoView(KexsorDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 2:
                        break;
                }
            }
        }
        
        public bool Szures
        {
            get
            {
                return m_Szures;
            }
            set
            {
                if (m_Szures == value) return;
                m_Szures = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Szures"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresGombSzoveg"));
                }
            }
        }

        public string SzuresGombSzoveg
        {
            get
            {
                // The button label flips with the filter state.
                if (m_Szures) return "Szűrés feloldása";
                else return "Szűrés";
            }
        }

        public bool SzabadKereses
        {
            get
            {
                // True only in mode 2, where matching goes through Keresett and the filter rather
                // than through the text-changed jump.
                return m_KeresesFajta == 2;
            }
        }

        /// <summary>
        /// Toggles the filter. The predicate reads m_Keresett each time it runs, but the view
        /// re-evaluates only when Filter is assigned. Changing Keresett while filtering is on
        /// therefore takes effect only after turning the filter off and on again.
        /// </summary>
        private void SzuresButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Szures)
            {
                Szures = false;
                KexsorRecords.Filter = null;
            }
            else
            {
                Szures = true;
                KexsorRecords.Filter = null;
                KexsorRecords.Filter = new Predicate<object>(SzurtFilterRecords);
            }
        }

        /// <summary>
        /// Case-insensitive substring match over five fields; a record passes if any non-null field
        /// contains Keresett. For example, "12" matches RangeRow1 values 12 and 112, because the
        /// row is compared as text.
        /// </summary>
        private bool SzurtFilterRecords(object obj)
        {
            var person = obj as  EditableKexsorRecord;
            return (person != null) &&
                   ((person.RangeName != null && person.RangeName.ToUpper().Contains(m_Keresett.ToUpper())) ||
                    (person.MunkafuzetNev != null && person.MunkafuzetNev.ToUpper().Contains(m_Keresett.ToUpper())) ||
                    (person.RangeCol1 != null && person.RangeCol1.ToUpper().Contains(m_Keresett.ToUpper())) ||
                    (person.RangeRow1 != null && person.RangeRow1.ToString().ToUpper().Contains(m_Keresett.ToUpper())) ||
                    (person.RangeKeplet != null && person.RangeKeplet.ToUpper().Contains(m_Keresett.ToUpper())) 
                    );
        }

        /// <summary>
        /// Edits the displayed record in place; UjKexsor false makes TarolButton_Click send
        /// Modositas rather than Rogzites. IsValid is called at once so the validation state shows
        /// before any field is touched.
        /// </summary>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            Edital = true;
            RangeNameFocused = true;
            m_KexsorRecord.UjKexsor = false;
            m_KexsorRecord.BeginEdit();
            m_KexsorRecord.InEditMode = true;
            m_KexsorRecord.IsValid();
        }

        /// <summary>
        /// Deletes the current top-level row with operation code 2. The row leaves the list only if
        /// BexsorMuv succeeds; otherwise the provider's error text is shown and the list is
        /// unchanged.
        /// </summary>
        private void ButtonTorol_Click(object sender, RoutedEventArgs e)
        {
            if (m_KexsorsView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableKexsorRecord rec = (EditableKexsorRecord)m_KexsorsView.CurrentItem;
                    string errormsg = string.Empty;
                    if (!dbclient.BexsorMuv(rec.Record, 2, ref errormsg))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errormsg,
                            "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        m_Kexsors.Remove(rec);
                        if (PropertyChanged != null)
                        {
                            // Raised by hand so that VanKeplet is re-read after the count dropped.
                            PropertyChanged(this, new PropertyChangedEventArgs("KexsorRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanKeplet"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new record is bound to the panel but is added to m_Kexsors only after a successful
        /// store.
        /// </summary>
        private void ButtonUj_Click(object sender, RoutedEventArgs e)
        {
            KexsorRecord = new EditableKexsorRecord(dbclient, m_KifKiert, exc);
            KexsorRecord.KexFejId = m_Kexfej.KexFejId;
            KexsorRecord.Osszesit = m_Kexfej.Osszesit;
            KexsorRecord.UjKexsor = true;
            KexsorRecord.BeginEdit();
            m_KexsorRecord.InEditMode = true;
            Edital = true;
            RangeNameFocused = true;
            m_KexsorRecord.IsValid();
        }

        private void ButtonBezar_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and returns true to whoever called
            // ShowDialog.
            DialogResult = true;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added increments the count and any other action decrements it, so Tarolhat follows
            // the net number of errors raised by bound controls.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Reloads range names for the chosen sheet; when the record has no sheet id, the current
        /// lists are left as they are.
        /// </summary>
        private void MunkafuzetCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (KexsorRecord.MunkafuzetId.HasValue)
            {
                RangekTolt(KexsorRecord.MunkafuzetId.Value);
            }
        }
        
        /// <summary>
        /// Refills both the combo items and the record's RangeNames from the template's defined
        /// names on sheet mfid. Only the combo list gets the leading empty entry: names X and Y
        /// give ["", X, Y] for m_Rangek and [X, Y] for RangeNames.
        /// </summary>
        private void RangekTolt(int mfid)
        {
            m_Rangek.Clear();
            m_Rangek.Add("");
            m_KexsorRecord.RangeNames.Clear();
            List<string> rangenevek = exceltools.GetDefinedNames(tpath + m_Kexfej.Sablonnev, mfid);
            foreach (string item in rangenevek)
            {
                m_Rangek.Add(item);
                m_KexsorRecord.RangeNames.Add(item);
            }
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Rangek"));
            }
        }

        /// <summary>
        /// Opens the expression editor on RangeKeplet with one leading "=" removed, so "=A+B" is
        /// passed in as "A+B". The title falls back to column plus row when there is no range name,
        /// for example RangeCol1 "C" with RangeRow1 5 gives "C5". ShowDialog blocks until the
        /// Closed handler below has written the result back.
        /// </summary>
        private void SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            string s = m_KexsorRecord.RangeKeplet.Trim();
            if (s.Length > 0 && s.Substring(0, 1) == "=") s = s.Substring(1, s.Length - 1);
            KifSzerkWindow kifszerkwind = new KifSzerkWindow(dbclient, s, m_KexsorRecord.Kifkiert);
            kifszerkwind.Owner = this;
            kifszerkwind.WindowTitle = "Kifejezés szerkesztő - " + m_Kexfej.Megnevezes + " - " + m_KexsorRecord.MunkafuzetNev + " " +
                                       (String.IsNullOrWhiteSpace(m_KexsorRecord.RangeName) ? m_KexsorRecord.RangeCol1 + m_KexsorRecord.RangeRow1.ToString().Trim() : m_KexsorRecord.RangeName);
            kifszerkwind.SzamfejtPar = false;
            kifszerkwind.Ev = m_Kexfej.Ev.Value; 
            kifszerkwind.Closed += rangekepletkifwind_Closed;
            kifszerkwind.ShowDialog();
        }

        /// <summary>
        /// Unhooks itself so the dialog is not kept referenced. On OK it puts the "=" prefix back
        /// in front of the trimmed expression.
        /// </summary>
        void rangekepletkifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow win = sender as KifSzerkWindow;
            if (win != null)
            {
                win.Closed -= rangekepletkifwind_Closed;
                if (win.DialogResult.HasValue && win.DialogResult.Value)
                {
                    m_KexsorRecord.RangeKeplet = "=" + win.Kifejezes.Trim(); 
                }
            }
        }

        /// <summary>
        /// Rolls back field changes and rebinds the panel to the grid's current row, which drops a
        /// new unsaved record or a child that was being edited.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            RangeNameFocused = false;
            m_KexsorRecord.CancelEdit();
            m_KexsorRecord.InEditMode = false;
            Edital = false;
            KexsorRecord = (EditableKexsorRecord)KexsorRecords.CurrentItem;
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            RangeNameFocused = false;
            string errormsg = string.Empty;
            // SorParam is serialised into range_param before the store call, so the stored row
            // carries the current parameters.
            m_KexsorRecord.Record.range_param = dbclient.KexsorParameterXmlbe(m_KexsorRecord.SorParam);    

            // A new record is inserted with Rogzites and an existing one is updated with
            // Modositas. On failure, the record stays in edit mode so the user can correct it or
            // cancel.
            if (dbclient.BexsorMuv(m_KexsorRecord.Record, m_KexsorRecord.UjKexsor ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errormsg))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK,
                    MessageBoxImage.Information);
                m_KexsorRecord.EndEdit();
                Edital = false;
                m_KexsorRecord.InEditMode = false;
                // An empty SzuloRange marks a top-level row. A new one is appended to the grid
                // list; an existing one is already in it and is changed in place.
                if (String.IsNullOrWhiteSpace(m_KexsorRecord.SzuloRange))
                {
                    if (m_KexsorRecord.UjKexsor)
                    {
                        m_Kexsors.Add(m_KexsorRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KexsorRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanKeplet"));
                        }
                        KexsorDataGrid.ScrollIntoView(m_KexsorRecord);
                    }
                }
                else
                {
                    // Keeps the child in a local variable, because the setter on the next line
                    // replaces m_KexsorRecord with the grid's current row, which is the parent.
                    EditableKexsorRecord tempkexrec = m_KexsorRecord;
                    KexsorRecord = (EditableKexsorRecord)KexsorRecords.CurrentItem;
                    if (tempkexrec.UjKexsor)
                    {
                        // Only a new child is attached to the parent; an edited child is already
                        // in the parent's collection.
                        m_KexsorRecord.AddAlarendeltek(tempkexrec);
                    }
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("KexsorRecords"));
                    }
                }
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errormsg,
                            "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ValtKivalButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the remembered picker state so the popup reopens at its last sort, tab and
            // tree item.
            ValtozoValasztPopup valtwind = new ValtozoValasztPopup(dbclient, m_ValtKivalSorrend, m_ValtKivalSorrendTovabbi, m_ValtKivalTab, m_ValtKivalTreeItem);
            valtwind.Owner = this;
            valtwind.WindowTitle = "Változók, további adatok kiválasztása";
            valtwind.Closed += valtwind_Closed;
            valtwind.ShowDialog();
        }

        void valtwind_Closed(object sender, EventArgs e)
        {
            ValtozoValasztPopup win = sender as ValtozoValasztPopup;
            if (win != null)
            {
                win.Closed -= valtwind_Closed;
                // The picker state is kept even when the popup is cancelled.
                m_ValtKivalSorrend = win.Sorrend;
                m_ValtKivalSorrendTovabbi = win.SorrendTovabbi;
                m_ValtKivalTab = win.SelectedTab;
                m_ValtKivalTreeItem = win.AkttreeItem;
                if (win.DialogResult.HasValue && win.DialogResult.Value)
                {
                    string irando = win.Kivalstring;
                    // On OK, the chosen text is inserted at the caret of the formula text box
                    // rather than replacing its contents.
                    tbKeplet.Text = tbKeplet.Text.Insert(tbKeplet.CaretIndex, irando);
                }
            }
        }

        private void AlarendeltDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        
        /// <summary>
        /// Starts a new child of the current grid row, linked to it by the parent's RangeName
        /// through SzuloRange. Storing it later goes through the child branch of TarolButton_Click.
        /// </summary>
        private void ButtonUjAlarendelt_Click(object sender, RoutedEventArgs e)
        {
            EditableKexsorRecord rec = (EditableKexsorRecord)m_KexsorsView.CurrentItem;
            KexsorRecord = new EditableKexsorRecord(dbclient, m_KifKiert, exc);
            KexsorRecord.KexFejId = m_Kexfej.KexFejId;
            KexsorRecord.Osszesit = m_Kexfej.Osszesit;
            KexsorRecord.SzuloRange = rec.RangeName;
            KexsorRecord.UjKexsor = true;
            KexsorRecord.BeginEdit();
            m_KexsorRecord.InEditMode = true;
            Edital = true;
            m_KexsorRecord.IsValid();
        }

        /// <summary>
        /// Edits the child currently selected in the parent's AlarendeltRangek view. If the parent
        /// has no children, an error box is shown instead; if none is selected, nothing happens.
        /// </summary>
        private void ButtonModositAlarendelt_Click(object sender, RoutedEventArgs e)
        {
            EditableKexsorRecord rec = (EditableKexsorRecord)m_KexsorsView.CurrentItem;
            if (rec.VanAlarendelt)
            {
                KexsorRecord = (EditableKexsorRecord)rec.AlarendeltRangek.CurrentItem;
                if (KexsorRecord != null)
                {
                    KexsorRecord.UjKexsor = false;
                    KexsorRecord.BeginEdit();
                    KexsorRecord.InEditMode = true;
                    Edital = true;
                    m_KexsorRecord.IsValid();
                }
            }
            else
            {
                MessageBox.Show("Ehhez az ismétlendő rangehez még nincs alárendelt range kapcsolva!",
                        "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Deletes the selected child with the same operation code as a top-level delete, and
        /// removes it from the parent only after BexsorMuv succeeds.
        /// </summary>
        private void ButtonTorolAlarendelt_Click(object sender, RoutedEventArgs e)
        {
            EditableKexsorRecord rec = (EditableKexsorRecord)m_KexsorsView.CurrentItem;
            if (rec.VanAlarendelt)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableKexsorRecord al = (EditableKexsorRecord)rec.AlarendeltRangek.CurrentItem;
                    string errormsg = string.Empty;
                    if (!dbclient.BexsorMuv(al.Record, 2, ref errormsg))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errormsg,
                            "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        rec.RemoveFromAlartendeltek(al);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KexsorRecords"));                            
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Ehhez az ismétlendő rangehez még nincs alárendelt range kapcsolva!",
                        "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Flips the current row's AlarendeltNyitva flag.
        /// </summary>
        private void AlarendeltButton_Click(object sender, RoutedEventArgs e)
        {
            EditableKexsorRecord rec = (EditableKexsorRecord)KexsorRecords.CurrentItem;
            if (rec.AlarendeltNyitva)
            {
                rec.AlarendeltNyitva = false;
            }
            else
            {
                rec.AlarendeltNyitva = true;
            }
        }

        /// <summary>
        /// Same flow as SzerkesztButton_Click but for FeltetelKeplet, with a different handler that
        /// stores the result without adding an "=" prefix.
        /// </summary>
        private void FeltetelSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            string s = m_KexsorRecord.FeltetelKeplet.Trim();
            if (s.Length > 0 && s.Substring(0, 1) == "=") s = s.Substring(1, s.Length - 1);
            KifSzerkWindow kifszerkwind = new KifSzerkWindow(dbclient, s, m_KexsorRecord.Kifkiert);
            kifszerkwind.Owner = this;
            kifszerkwind.WindowTitle = "Kifejezés szerkesztő - " + m_Kexfej.Megnevezes + " - " + m_KexsorRecord.MunkafuzetNev + " " +
                                       (String.IsNullOrWhiteSpace(m_KexsorRecord.RangeName) ? m_KexsorRecord.RangeCol1 + m_KexsorRecord.RangeRow1.ToString().Trim() : m_KexsorRecord.RangeName) + " megjelenítési feltétel";
            kifszerkwind.SzamfejtPar = false;
            kifszerkwind.Ev = m_Kexfej.Ev.Value; 
            kifszerkwind.Closed += feltetelkepletkifwind_Closed;
            kifszerkwind.ShowDialog();
        }

        void feltetelkepletkifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow win = sender as KifSzerkWindow;
            if (win != null)
            {
                win.Closed -= feltetelkepletkifwind_Closed;
                if (win.DialogResult.HasValue && win.DialogResult.Value)
                {
                    m_KexsorRecord.FeltetelKeplet = win.Kifejezes.Trim();
                }
            }
        }

        private void ButtonAttolt_Click(object sender, RoutedEventArgs e)
        {
            // Képletek áttöltése előző évből vagy másik befejezett lapból
            MunkafuzetAttoltPopup attwind = new MunkafuzetAttoltPopup(dbclient, m_Kexfej);
            attwind.Owner = this;
            attwind.WindowTitle = "Munkafüzet képleteinek áttöltése";
            attwind.Closed += Awind_Closed;
            attwind.ShowDialog();
        }

        /// <summary>
        /// On OK, reloads every row from the database with null, so the first row becomes current
        /// and the previous selection is not restored.
        /// </summary>
        void Awind_Closed(object sender, EventArgs e)
        {
            MunkafuzetAttoltPopup win = sender as MunkafuzetAttoltPopup;
            if (win != null)
            {
                win.Closed -= Awind_Closed;
                if (win.DialogResult.HasValue && win.DialogResult.Value)
                {
                    LoadDataToGrid(m_Kexfej.KexFejId, null);
                }
            }
        }
   }
}
