/*
 * Provides a WPF window for editing the rows (EditableKexsorRecord) that belong to one
 * EditableKexfejRecord. The constructor builds one expression evaluator whose three interpreters
 * share a single BerKifejezesParameter. It reads the template's worksheet names and fills
 * m_Kexsors through LoadDataToGrid; the grid binds to that collection's default view,
 * KexsorRecords. Selecting a grid row rebinds KexsorRecord unless an edit is running. The button
 * handlers start an edit (BeginEdit, InEditMode, Edital), and TarolButton_Click or
 * MegsemButton_Click end it, storing through dbclient.Felh_BexsorMuv; rows with a SzuloRange are
 * attached under the current grid row instead of the main list.
 */
using System;
using alteto;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace berdotnet
{
    public partial class Felh_ListaParameterWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so every instance of this window shares one list; each constructor overwrites it
        /// with the worksheet names of its own template.
        /// </summary>
        private static List<KodTablaClass> m_Munkafuzetek = new List<KodTablaClass>();
        /// <summary>
        /// Backing collection of the grid; KexsorRecords is its default collection view, so
        /// filtering and the current item live on the view, not here.
        /// </summary>
        private ObservableCollection<EditableKexsorRecord> m_Kexsors;
        /// <summary>
        /// Holds codes 1 and 2 only; KeresSzoveg and KeresTextBox_TextChanged also handle code 0,
        /// which this list never offers.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_KeresesFajtak = new ObservableCollection<KodTablaClass>()
        {
                new KodTablaClass() { Kod = 1, Nev=  "Range keresése" },
                new KodTablaClass() { Kod = 2, Nev=  "Keresés tetszőleges kifejezésre " }
        };

        berdataprovider dbclient = null;
        private string m_WindowTitle = "";
        private ICollectionView m_KexsorsView = null;
        BerKifejezesKiertekelo.BerKifejezesParameter m_BerPar = null;
        KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;
        BerCsvcreate exc = null;
        EditableKexfejRecord m_Kexfej = null;
        /// <summary>
        /// True while a record is being edited; KexsorDataGrid_SelectionChanged checks it so a grid
        /// click cannot swap out the record under edit.
        /// </summary>
        private bool m_Edital = false;
        /// <summary>
        /// Full template directory; it is joined with Sablonnev for every exceltools call, while
        /// exc is built from ParameterezoTemplatePath instead.
        /// </summary>
        string tpath;
        /// <summary>
        /// Starts at 1, the first entry of m_KeresesFajtak.
        /// </summary>
        private short m_KeresesFajta = 1;
        private string m_Keresett = string.Empty;
        private bool m_Szures = false;
        private bool m_RangeNameFocused = false;
        /// <summary>
        /// Number of WPF validation errors currently raised; Validation_Error raises and lowers it,
        /// and Tarolhat is true only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// This field and the three after it remember the state of the variable picker popup, so
        /// the next ValtozoValasztPopup opens with the values the last one closed with.
        /// </summary>
        private short m_ValtKivalSorrend = 0;
        private short m_ValtKivalSorrendTovabbi = 0;
        private short m_ValtKivalTab = 0;
        private string m_ValtKivalTreeItem = string.Empty;

        /// <summary>
        /// Names offered for the chosen worksheet; RangekTolt always puts an empty string first.
        /// </summary>
        private ObservableCollection<string> m_Rangek;
        private EditableKexsorRecord m_KexsorRecord;
        private EditableKexsorRecord m_AlarendeltKexsorRecord;
        private bool m_VanAlarendelt = false;

        public event PropertyChangedEventHandler PropertyChanged;

        public Felh_ListaParameterWindow(berdataprovider DBClient, EditableKexfejRecord exfej)
        {
            InitializeComponent();

            // Bindings in the XAML resolve against this window's own properties.
            this.DataContext = this;

            dbclient = DBClient;
            m_Kexfej = exfej;

            // The same m_BerPar instance goes to all three interpreters, so the dates set below
            // apply to each of them.
            m_BerPar = new BerKifejezesKiertekelo.BerKifejezesParameter(dbclient);

            m_KifKiert = new KifejezesKiertekeloLib.KifejezesKiertekelo(true);
            
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerOtherTokenErtelmezo(m_BerPar));

            // The dates span January of the header's year; Ev Y gives Datumtol Y-01-01, Datumig
            // and Szamfejtdat Y-01-31. GlobalisValtozoTolt runs only after all three are set.
            m_BerPar.Szamfejtdat = new DateTime(Convert.ToInt32(m_Kexfej.Ev),1,31);
            m_BerPar.Datumtol = new DateTime(Convert.ToInt32(m_Kexfej.Ev),1, 1);
            m_BerPar.Datumig = new DateTime(Convert.ToInt32(m_Kexfej.Ev), 1, 31);
            m_BerPar.GlobalisValtozoTolt();

            exc = new BerCsvcreate(mproc.ParameterezoTemplatePath() + m_Kexfej.Sablonnev, "");

            m_Kexsors = new ObservableCollection<EditableKexsorRecord>();
            // A blank record gives the bindings a target before any row is loaded; it gets this
            // header's KexFejId and Osszesit.
            m_KexsorRecord = new EditableKexsorRecord(dbclient, m_KifKiert, exc);
            m_KexsorRecord.Osszesit = exfej.Osszesit;
            m_KexsorRecord.KexFejId = exfej.KexFejId;
 
            tpath = strproc.Teljesutvonal(exfej.SablonEleresiUt);
            m_Munkafuzetek = exceltools.GetDefinedWorksheetNames(tpath + exfej.Sablonnev);
            // The list is cleared before copying, so the record holds exactly this template's
            // worksheets.
            m_KexsorRecord.Munkafuzetek.Clear();
            foreach (KodTablaClass kt in m_Munkafuzetek)
            {
                m_KexsorRecord.Munkafuzetek.Add(kt);
            }

            m_Rangek = new ObservableCollection<string>();
            
            // Passing null as the current record makes the first row current.
            LoadDataToGrid(m_Kexfej.KexFejId,null);
        }

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value ;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }
        
        /// <summary>
        /// The setter also raises VanKeplet, because that value is derived from the row count.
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
        /// Counts m_Kexsors, not the filtered view, so it stays true even when a filter hides every
        /// row.
        /// </summary>
        public bool VanKeplet
        {
            get
            {
                if (m_Kexsors == null)
                    return false;
                else
                    return m_Kexsors.Count > 0;
            }
        }

        public bool VanAlarendelt
        {
            get { return m_VanAlarendelt; }
            set 
            {
                // An unchanged value raises no PropertyChanged.
                if (m_VanAlarendelt == value)
                    return;
                m_VanAlarendelt = value;
                if(PropertyChanged!=null)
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
        /// Read-only; Validation_Error raises its PropertyChanged whenever the error count moves.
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
                if (m_KexsorRecord == value)
                    return;

                m_KexsorRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KexsorRecord"));
                }
            }
        }

        public EditableKexsorRecord AlarendeltKexsorRecord
        {
            get
            {
                return m_AlarendeltKexsorRecord;
            }
            set
            {
                if (m_AlarendeltKexsorRecord == value)
                    return;

                m_AlarendeltKexsorRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AlarendeltKexsorRecord"));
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
        /// Returns the static list shared by all windows; no change notification is raised for it.
        /// </summary>
        public List<KodTablaClass> Munkafuzetek
        {
            get
            {
                return m_Munkafuzetek;
            }
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any left-button press that reaches the window drags it.
            this.MouseLeftButtonDown += delegate { DragMove(); };
        }

        /// <summary>
        /// Reads the view's CurrentItem rather than the event arguments, and copies the row's
        /// VanAlarendelt so subordinate controls follow the selection.
        /// </summary>
        private void KexsorDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(KexsorRecords!=null && !m_Edital)
            {
                if(KexsorRecords.CurrentItem!=null)
                {
                    KexsorRecord = (EditableKexsorRecord)KexsorRecords.CurrentItem;
                    VanAlarendelt = KexsorRecord.VanAlarendelt;
                }
            }
        }

        /// <summary>
        /// Rebuilds m_Kexsors from the database for kexfejid; every row gets the shared evaluator
        /// m_KifKiert and exc plus the header's Osszesit.
        /// </summary>
        private void LoadDataToGrid(int kexfejid, EditableKexsorRecord aktrec)
        {
            m_Kexsors.Clear();
            
            List<Felh_Bexsor> adatok = dbclient.GetAllFelh_Bexsor(kexfejid, "");

            foreach (Felh_Bexsor k in adatok)
            {
                EditableKexsorRecord ekr = new EditableKexsorRecord(dbclient, k, m_KifKiert, exc);
                ekr.Osszesit = m_Kexfej.Osszesit;
                m_Kexsors.Add(ekr);
            }
            
            // Assigning through the property raises KexsorRecords and VanKeplet for the bindings.
            KexsorRecords = CollectionViewSource.GetDefaultView(m_Kexsors);
            KexsorRecords.Refresh();

            // The row whose RangeId matches aktrec becomes current again; e.g. if aktrec has
            // RangeId 5 and a loaded row has RangeId 5, that row is selected, otherwise the first
            // row is.
            if (aktrec == null)
                KexsorRecords.MoveCurrentToFirst();
            else
            {
                bool megvan = false;
                foreach (EditableKexsorRecord ekr in KexsorRecords)
                {
                    if (ekr.RangeId == aktrec.RangeId)
                    {
                        KexsorRecords.MoveCurrentTo(ekr);
                        megvan = true;
                        break;
                    }
                }
                if(!megvan)
                    KexsorRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// The setter also raises the names of the properties derived from the search kind, such as
        /// KeresSzoveg and SzabadKereses.
        /// </summary>
        public short KeresesFajta
        {
            get
            {
                return m_KeresesFajta;
            }
            set
            {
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
                // Any code other than 0, 1 or 2 yields an empty label.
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
        /// Incremental prefix search over the rows the view currently shows; it compares
        /// upper-cased text, so case is ignored.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresettszoveg = (sender as TextBox).Text;
            // Empty text moves nothing, so clearing the box keeps the current row.
            if(keresettszoveg!="")
            {
                switch(m_KeresesFajta)
                {
                    case 0:
                        foreach(EditableKexsorRecord ekr in KexsorRecords)
                        {
                            // Only the first min(search, name) characters are compared; with "AB"
                            // typed, "ABC" matches, but "A" does not, since "A" is not equal to
                            // "AB".
                            if(ekr.MunkafuzetNev.Substring(0,Math.Min(keresettszoveg.Length, ekr.MunkafuzetNev.Length)).ToUpper()== keresettszoveg.ToUpper())
                            {
                                // The first hit becomes current and the loop stops, so later
                                // matches are never reached.
                                KexsorRecords.MoveCurrentTo(ekr);
                                KexsorDataGrid.ScrollIntoView(KexsorDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach(EditableKexsorRecord ekr in KexsorRecords)
                        {
                            if (ekr.RangeName.Substring(0, Math.Min(keresettszoveg.Length, ekr.RangeName.Length)).ToUpper() == keresettszoveg.ToUpper())
                            {
                                KexsorRecords.MoveCurrentTo(ekr);
                                KexsorDataGrid.ScrollIntoView(KexsorDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    // Kind 2 (free search) does nothing here; SzabadKereses is true for it.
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
                // An unchanged value raises no PropertyChanged.
                if (m_Szures == value)
                    return;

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
                if (m_Szures)
                    return "Szűrés feloldása";
                else
                    return "Szűrés";
            }
        }

        public bool SzabadKereses
        {
            get
            {
                return m_KeresesFajta == 2 ;
            }
        }

        /// <summary>
        /// Toggles the view filter; turning it on assigns SzurtFilterRecords, turning it off
        /// removes any filter.
        /// </summary>
        private void SzuresButton_Click(object sender, RoutedEventArgs e)
        {
            if(m_Szures)
            {
                Szures = false;
                KexsorRecords.Filter = null;
            }
            else
            {
                Szures = true;
                // Filter is reset before SzurtFilterRecords is assigned. The predicate reads
                // m_Keresett on each evaluation, so a later Keresett change only shows once the
                // view re-evaluates.
                KexsorRecords.Filter = null;
                KexsorRecords.Filter = SzurtFilterRecords;
            }
        }

        /// <summary>
        /// A row passes when any of five fields contains Keresett, ignoring case; e.g. Keresett
        /// "sum" passes a row whose RangeKeplet is "=SUM(A1)". An empty Keresett passes every row
        /// that has at least one non-null field checked.
        /// </summary>
        private bool SzurtFilterRecords(object obj)
        {
            EditableKexsorRecord ekr = obj as EditableKexsorRecord;
            return
                ((ekr!=null) &&
                 (( (ekr.RangeName != null) && (ekr.RangeName.ToUpper().Contains(m_Keresett.ToUpper()))) ||
                  ( (ekr.MunkafuzetNev != null) && (ekr.MunkafuzetNev.ToUpper().Contains(m_Keresett.ToUpper()))) ||
                  ( (ekr.RangeCol1 != null) && (ekr.RangeCol1.ToUpper().Contains(m_Keresett.ToUpper()))) ||
                  ( (ekr.RangeRow1 != null) && (ekr.RangeRow1.ToString().ToUpper().Contains(m_Keresett.ToUpper()))) ||
                  ( (ekr.RangeKeplet != null) && (ekr.RangeKeplet.ToUpper().Contains(m_Keresett.ToUpper()))) )
                );
        }



        /// <summary>
        /// Rows with IsXmlRange are refused. Otherwise UjKexsor false makes TarolButton_Click store
        /// with MuvType.Modositas, and BeginEdit comes before any change so MegsemButton_Click can
        /// call CancelEdit; IsValid runs right away on entry.
        /// </summary>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            if(m_KexsorRecord.IsXmlRange)
            {
                MessageBox.Show("Ez a range típus felhasználó által nem módosítható!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                Edital = true;
                RangeNameFocused = true;
                m_KexsorRecord.UjKexsor = false;
                m_KexsorRecord.BeginEdit();
                m_KexsorRecord.InEditMode = true;
                m_KexsorRecord.IsValid();
            }
        }

        /// <summary>
        /// Deletion copies the row's Bexsor fields into a Felh_Bexsor and calls Felh_BexsorMuv with
        /// code 2; the row leaves m_Kexsors only when that call returns true, and on false the text
        /// placed in hiba is shown.
        /// </summary>
        private void ButtonTorol_Click(object sender, RoutedEventArgs e)
        {
            if(m_KexsorsView.CurrentItem!=null)
            {
                if(MessageBox.Show("Biztos törölni szeretné?","Kérdés",MessageBoxButton.OKCancel)==MessageBoxResult.OK )
                {
                    EditableKexsorRecord akt = (EditableKexsorRecord)m_KexsorsView.CurrentItem;
                    Bexsor kr = akt.Record;
                    string hiba = string.Empty;
                    Felh_Bexsor fkr = new Felh_Bexsor()
                    {
                        kexfejid = kr.kexfejid,
                        munkafuzet_id = kr.munkafuzet_id,
                        range_col1 = kr.range_col1,
                        range_col2 = kr.range_col2,
                        range_din = kr.range_din,
                        range_id = kr.range_id,
                        range_keplet = kr.range_keplet,
                        range_name = kr.range_name,
                        range_param = kr.range_param,
                        range_row1 = kr.range_row1,
                        range_row2 = kr.range_row2,
                        range_szulo = kr.range_szulo,
                        range_type = kr.range_type
                    };
                    if(!dbclient.Felh_BexsorMuv(fkr,2, ref hiba))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        m_Kexsors.Remove(akt);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KexsorRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanKeplet"));
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new top-level record: no SzuloRange, FelhasznaloiLista 1 and UjKexsor true. It
        /// is not added to m_Kexsors until TarolButton_Click stores it, so cancelling leaves the
        /// list untouched.
        /// </summary>
        private void ButtonUj_Click(object sender, RoutedEventArgs e)
        {
            KexsorRecord = new EditableKexsorRecord(dbclient, m_KifKiert, exc);
            KexsorRecord.KexFejId = m_Kexfej.KexFejId;
            KexsorRecord.Osszesit = m_Kexfej.Osszesit;
            KexsorRecord.FelhasznaloiLista = 1;

            KexsorRecord.UjKexsor = true;
            KexsorRecord.BeginEdit();
            m_KexsorRecord.InEditMode = true;
            Edital = true;
            RangeNameFocused = true;
            m_KexsorRecord.IsValid();
        }

        private void ButtonBezar_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a dialog shown with ShowDialog closes it.
            DialogResult = true;
        }


        /// <summary>
        /// Each Added event raises the count and every other action lowers it, so Tarolhat relies
        /// on every added error later being removed.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Ranges are reloaded only when the bound record has a worksheet id; with a null
        /// MunkafuzetId the previous list stays.
        /// </summary>
        private void MunkafuzetCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (KexsorRecord.MunkafuzetId != null)
            {
                RangekTolt(KexsorRecord.MunkafuzetId.Value);
            }
        }

        /// <summary>
        /// Fills two lists from the same defined names of worksheet mfid: m_Rangek gets a leading
        /// empty string, the record's RangeNames does not.
        /// </summary>
        private void RangekTolt(int mfid)
        {
            m_Rangek.Clear();
            m_Rangek.Add("");
            m_KexsorRecord.RangeNames.Clear();

            List<string> rangeok = exceltools.GetDefinedNames(tpath + m_Kexfej.Sablonnev, mfid);
            foreach (string s in rangeok)
            {
                m_Rangek.Add(s);
                m_KexsorRecord.RangeNames.Add(s);
                
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Rangek"));
            }
        }


        /// <summary>
        /// The formula is trimmed and one leading "=" is stripped before editing, so "=A+B" is
        /// passed as "A+B".
        /// </summary>
        private void SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            string kep = m_KexsorRecord.RangeKeplet.Trim();
            if(kep.Length > 0 && kep.Substring(0, 1) == "=")
            kep = kep.Substring(1,kep.Length - 1);

            KifSzerkWindow kifpopup = new KifSzerkWindow(dbclient, kep, m_KexsorRecord.Kifkiert);
            kifpopup.Owner = this;
            // A blank RangeName makes the title use column plus row instead, e.g. RangeCol1 "C"
            // and RangeRow1 5 give "C5".
            kifpopup.WindowTitle = "Kifejezés szerkesztő - " + m_Kexfej.Megnevezes + " - " + m_KexsorRecord.MunkafuzetNev + " " + (string.IsNullOrWhiteSpace(m_KexsorRecord.RangeName) ? (m_KexsorRecord.RangeCol1 + m_KexsorRecord.RangeRow1.ToString().Trim()) : (m_KexsorRecord.RangeName));
            kifpopup.SzamfejtPar = false;
            kifpopup.Ev = m_Kexfej.Ev.Value;
            kifpopup.Closed += new EventHandler(rangekepletkifwind_Closed);
            kifpopup.ShowDialog();
        }

        /// <summary>
        /// Unsubscribes first, then on an OK result puts "=" back in front, so "A+B" is stored as
        /// "=A+B".
        /// </summary>
        private void rangekepletkifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow ksw = sender as KifSzerkWindow;
            if (ksw != null)
            {
                ksw.Closed -= rangekepletkifwind_Closed;
                
                if (ksw.DialogResult.HasValue && ksw.DialogResult.Value)
                {
                    m_KexsorRecord.RangeKeplet = "=" + ksw.Kifejezes.Trim();
                }

            }
        }

        /// <summary>
        /// Cancels the edit and rebinds KexsorRecord to the grid's current row; a new record that
        /// was never stored is simply dropped.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            RangeNameFocused = false;
            m_KexsorRecord.CancelEdit();
            m_KexsorRecord.InEditMode=false;
            Edital = false;
            if (KexsorRecords.CurrentItem != null)
            {
                KexsorRecord = (EditableKexsorRecord)KexsorRecords.CurrentItem;
            }
        }

        /// <summary>
        /// Serializes SorParam into range_param first, so the copy sent to the database holds the
        /// current parameters; UjKexsor chooses MuvType.Rogzites or MuvType.Modositas.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            RangeNameFocused = false;
            string hiba = string.Empty;
            m_KexsorRecord.Record.range_param = dbclient.KexsorParameterXmlbe(m_KexsorRecord.SorParam);
            Bexsor kr = m_KexsorRecord.Record;
            Felh_Bexsor fkr = new Felh_Bexsor()
            {
                kexfejid = kr.kexfejid,
                munkafuzet_id = kr.munkafuzet_id,
                range_col1 = kr.range_col1,
                range_col2 = kr.range_col2,
                range_din = kr.range_din,
                range_id = kr.range_id,
                range_keplet = kr.range_keplet,
                range_name = kr.range_name,
                range_param = kr.range_param,
                range_row1 = kr.range_row1,
                range_row2 = kr.range_row2,
                range_szulo = kr.range_szulo,
                range_type = kr.range_type
            };
            
            if (dbclient.Felh_BexsorMuv(fkr, m_KexsorRecord.UjKexsor ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hiba))
            {
                // The shown row takes the id that the database gave the stored copy.
                kr.range_id = fkr.range_id;
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_KexsorRecord.EndEdit();
                Edital = false;
                m_KexsorRecord.InEditMode=false;

                // A stored top-level record is added to the grid only when it is new; a modified
                // one is already in m_Kexsors.
                if (string.IsNullOrWhiteSpace(m_KexsorRecord.SzuloRange))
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
                    // The stored subordinate is kept in ujrekord before KexsorRecord is set back
                    // to the grid's current row, because that assignment replaces m_KexsorRecord;
                    // a new one is then added under that parent.
                    EditableKexsorRecord ujrekord = m_KexsorRecord;
                    KexsorRecord = (EditableKexsorRecord)KexsorRecords.CurrentItem;

                    if (ujrekord.UjKexsor)
                    {
                        m_KexsorRecord.AddAlarendeltek(ujrekord);
                    }
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("KexsorRecords"));
                    }
                }
            }
            else
            {
                // On failure the record stays in edit mode, so the user can correct it and store
                // again.
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ValtKivalButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the remembered picker state so the popup reopens where it was left.
            ValtozoValasztPopup kifpopup = new ValtozoValasztPopup(dbclient,m_ValtKivalSorrend,m_ValtKivalSorrendTovabbi,m_ValtKivalTab,m_ValtKivalTreeItem);
            kifpopup.Owner = this;
            kifpopup.WindowTitle = "Változók, további adatok kiválasztása";
            kifpopup.Closed += new EventHandler(valtwind_Closed);
            kifpopup.ShowDialog();
        }

        private void valtwind_Closed(object sender, EventArgs e)
        {
            ValtozoValasztPopup vvp = sender as ValtozoValasztPopup;
            if (vvp != null)
            {
                vvp.Closed -= valtwind_Closed;
                // Picker state is saved on every close, whether the dialog was accepted or not.
                m_ValtKivalSorrend = vvp.Sorrend;
                m_ValtKivalSorrendTovabbi = vvp.SorrendTovabbi;
                m_ValtKivalTab = vvp.SelectedTab;
                m_ValtKivalTreeItem = vvp.AkttreeItem;

                if (vvp.DialogResult.HasValue && vvp.DialogResult.Value)
                {
                    string valttext = vvp.Kivalstring;
                    // The chosen text is inserted at the caret of tbKeplet; e.g. text "A+" with
                    // caret 2 and choice "X" gives "A+X".
                    tbKeplet.Text = tbKeplet.Text.Insert(tbKeplet.CaretIndex, valttext);
                }
            }
        }

        /// <summary>
        /// The new subordinate's SzuloRange is the current grid row's RangeName, which sends
        /// TarolButton_Click down its subordinate path; unlike ButtonUj_Click, RangeNameFocused is
        /// not set.
        /// </summary>
        private void ButtonUjAlarendelt_Click(object sender, RoutedEventArgs e)
        {
            EditableKexsorRecord akt = (EditableKexsorRecord)m_KexsorsView.CurrentItem;
            KexsorRecord = new EditableKexsorRecord(dbclient, m_KifKiert, exc);
            KexsorRecord.KexFejId = m_Kexfej.KexFejId;
            KexsorRecord.Osszesit = m_Kexfej.Osszesit;
            KexsorRecord.SzuloRange = akt.RangeName;
            KexsorRecord.UjKexsor = true;
            KexsorRecord.FelhasznaloiLista = 1;
            KexsorRecord.BeginEdit();
            m_KexsorRecord.InEditMode = true;
            Edital = true;
            m_KexsorRecord.IsValid();
        }

        /// <summary>
        /// Edits the current item of the parent row's AlarendeltRangek view, with the same
        /// IsXmlRange refusal as ButtonModosit_Click; a parent without subordinates only gets a
        /// message.
        /// </summary>
        private void ButtonModositAlarendelt_Click(object sender, RoutedEventArgs e)
        {
            EditableKexsorRecord akt = (EditableKexsorRecord)m_KexsorsView.CurrentItem;
            if(akt.VanAlarendelt)
            {
                // A null current subordinate leaves edit mode off but still replaces KexsorRecord.
                KexsorRecord = (EditableKexsorRecord)akt.AlarendeltRangek.CurrentItem;
                if(KexsorRecord!=null)
                {
                    if (KexsorRecord.IsXmlRange)
                    {
                        MessageBox.Show("Ez a range típus felhasználó által nem módosítható!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        KexsorRecord.UjKexsor = false;
                        KexsorRecord.BeginEdit();
                        KexsorRecord.InEditMode = true;
                        Edital = true;
                        m_KexsorRecord.IsValid();
                    }
                }
            }
            else
            {
                MessageBox.Show("Ehhez az ismétlendő rangehez még nincs alárendelt range kapcsolva!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Deletes the current subordinate the same way as ButtonTorol_Click, with code 2, and
        /// removes it from the parent through RemoveFromAlartendeltek only on success.
        /// </summary>
        private void ButtonTorolAlarendelt_Click(object sender, RoutedEventArgs e)
        {
            EditableKexsorRecord akt = (EditableKexsorRecord)m_KexsorsView.CurrentItem;
            if (akt.VanAlarendelt)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableKexsorRecord aktalar = (EditableKexsorRecord)akt.AlarendeltRangek.CurrentItem;
                    Bexsor kr = aktalar.Record;
                    string hiba = string.Empty;
                    Felh_Bexsor fkr = new Felh_Bexsor()
                    {
                        kexfejid = kr.kexfejid,
                        munkafuzet_id = kr.munkafuzet_id,
                        range_col1 = kr.range_col1,
                        range_col2 = kr.range_col2,
                        range_din = kr.range_din,
                        range_id = kr.range_id,
                        range_keplet = kr.range_keplet,
                        range_name = kr.range_name,
                        range_param = kr.range_param,
                        range_row1 = kr.range_row1,
                        range_row2 = kr.range_row2,
                        range_szulo = kr.range_szulo,
                        range_type = kr.range_type
                    };
                    if (!dbclient.Felh_BexsorMuv(fkr, 2, ref hiba))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        akt.RemoveFromAlartendeltek(aktalar);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KexsorRecords"));
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("Ehhez az ismétlendő rangehez még nincs alárendelt range kapcsolva!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Flips AlarendeltNyitva on the current grid row.
        /// </summary>
        private void AlarendeltButton_Click(object sender, RoutedEventArgs e)
        {
            EditableKexsorRecord akt = (EditableKexsorRecord)KexsorRecords.CurrentItem;
            if (akt.AlarendeltNyitva)
            {
                akt.AlarendeltNyitva = false;
            }
            else
            {
                akt.AlarendeltNyitva = true;
            }
        }
    }
}
