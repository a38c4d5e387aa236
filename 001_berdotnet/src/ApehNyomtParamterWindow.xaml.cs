/*
 * A dialog for browsing and editing the stored formula rows of one form identifier in one year,
 * bound to its own properties through WPF data binding. The constructor builds an expression
 * evaluator around a shared BerKifejezesParameter, loads the rows with LoadDataToGrid, and exposes
 * them as a collection view whose current item becomes ApehNyomtKepletRecord. The search box moves
 * the current item by prefix match, and the filter button narrows the view by substring. Editing
 * follows BeginEdit through Modosit, then EndEdit through Tarol or CancelEdit through Megsem.
 * Sub-editors write their result back into the current record when they close with a true
 * DialogResult.
 */
using KifejezesKiertekeloLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using BerKifejezesKiertekelo;

namespace berdotnet
{
    public partial class ApehNyomtParamterWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list of wrapped rows. It is cleared and refilled in place by LoadDataToGrid, so
        /// the default view obtained for it stays tied to the same instance.
        /// </summary>
        ObservableCollection<EditableApehnyomtKepletRecord> m_ApehNyomtKeplets;
        short m_Ev;
        String m_NyomtipAzon;
        /// <summary>
        /// The row being shown and edited. The constructor seeds it with an empty record that has
        /// the evaluator, so bindings have an object before any row is selected.
        /// </summary>
        EditableApehnyomtKepletRecord m_ApehNyomtKepletRecord;

        public event PropertyChangedEventHandler PropertyChanged;

        public ApehNyomtParamterWindow(berdataprovider DBClient, short Ev, String NyomtAzon)
        {
            InitializeComponent();
            // The XAML bindings resolve against this window's own properties, which is why every
            // setter raises PropertyChanged.
            this.DataContext = this; // Bind properties


            dbclient = DBClient;
            m_BerPar = new BerKifejezesParameter(dbclient);
            m_KifKiert = new KifejezesKiertekelo(true);

            // All three interpreters share m_BerPar, so the dates and form identifier set below
            // are visible to every one of them during evaluation.
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(m_BerPar));

            // The parameter period covers January 1 to January 31 of year Ev, and the calculation
            // date is the last day of that range.
            m_BerPar.Szamfejtdat = new DateTime(Ev, 1, 31);
            m_BerPar.Datumtol = new DateTime(Ev, 1, 1);
            m_BerPar.Datumig = new DateTime(Ev, 1, 31);
            m_BerPar.GlobalisValtozoTolt();
            m_BerPar.NyomtatvanyAzonosito = NyomtAzon;

            m_Ev = Ev;
            m_NyomtipAzon = NyomtAzon;

            m_ApehNyomtKeplets = new ObservableCollection<EditableApehnyomtKepletRecord>();
            m_ApehNyomtKepletRecord = new EditableApehnyomtKepletRecord(dbclient, m_KifKiert);
            // Passing null selects the first row after loading.
            LoadDataToGrid(m_Ev, m_NyomtipAzon, null);

        }

        String m_WindowTitle = "";
        public String WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
        }

        berdataprovider dbclient = null;
        ICollectionView m_ApehNyomtKepletsView = null;
        /// <summary>
        /// Setting the view also raises VanKeplet, because that property is computed from the
        /// backing list and has no setter of its own.
        /// </summary>
        public ICollectionView ApehNyomtKepletRecords
        {
            get { return m_ApehNyomtKepletsView; }
            set
            {
                m_ApehNyomtKepletsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtKepletRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKeplet"));
                }
            }
        }

        public bool VanKeplet
        {
            get
            {
                // Reports whether at least one row was loaded. The value is refreshed only when
                // ApehNyomtKepletRecords is reassigned.
                if (m_ApehNyomtKeplets == null) return false;
                return (m_ApehNyomtKeplets.Count > 0);
            }
        }

        bool m_Edital = false;
        public bool Edital
        {
            get { return m_Edital; }
            set
            {
                m_Edital = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Edital"));
                }
            }
        }

        /// <summary>
        /// Storing is allowed only while the running count of binding validation errors kept by
        /// Validation_Error is zero.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        public EditableApehnyomtKepletRecord ApehNyomtKepletRecord
        {
            get { return m_ApehNyomtKepletRecord; }
            set
            {
                // Assigning the same reference raises no notification, so reselecting the current
                // row does not rebind the detail fields.
                if (m_ApehNyomtKepletRecord == value) return;
                m_ApehNyomtKepletRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtKepletRecord"));
                }
            }
        }

        BerKifejezesParameter m_BerPar = null;

        KifejezesKiertekelo m_KifKiert = null;
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any left-button press on the window surface starts a drag, which lets a window
            // without a title bar be moved.
            this.MouseLeftButtonDown += new MouseButtonEventHandler((a, b) => { this.DragMove(); });

        }

        void ApehNyomtKepletDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Copies the view's current item into ApehNyomtKepletRecord so the detail area follows
            // the grid. A null current item keeps the previous record.
            if (ApehNyomtKepletRecords != null)
            {
                if (ApehNyomtKepletRecords.CurrentItem != null)
                    ApehNyomtKepletRecord = (EditableApehnyomtKepletRecord)ApehNyomtKepletRecords.CurrentItem;

            }
        }
        /// <summary>
        /// Rebuilds the rows from the data provider for the given year and form identifier, then
        /// restores the selection. The row whose Kod equals aktrec.Kod becomes current; if no row
        /// matches, or aktrec is null, the first row does.
        /// </summary>
        void LoadDataToGrid(short nyEv, string nyAzon, EditableApehnyomtKepletRecord aktrec)
        {
            m_ApehNyomtKeplets.Clear();
            List<ApehNyomtKeplet> Recs = dbclient.GetAllApehNyomtKeplet(nyEv, nyAzon);
            foreach (ApehNyomtKeplet rec in Recs)
            {
                EditableApehnyomtKepletRecord newRec = new EditableApehnyomtKepletRecord(dbclient, rec, m_KifKiert);

                m_ApehNyomtKeplets.Add(newRec);
            }
            // The default view wraps m_ApehNyomtKeplets, so the filter and current-item calls
            // below act on that same list.
            ApehNyomtKepletRecords = CollectionViewSource.GetDefaultView(m_ApehNyomtKeplets);
            ApehNyomtKepletRecords.Refresh();
            if (aktrec == null) ApehNyomtKepletRecords.MoveCurrentToFirst();
            else
            {
                bool volt = false;
                foreach (EditableApehnyomtKepletRecord rec in ApehNyomtKepletRecords)
                {
                    if (rec.Kod == aktrec.Kod)
                    {
                        ApehNyomtKepletRecords.MoveCurrentTo(rec);
                        volt = true;
                        break;
                    }
                }
                if (!volt) ApehNyomtKepletRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Search modes shown in the mode selector. Their Kod values 0, 1 and 2 are the cases
        /// tested in KeresSzoveg, KeresTextBox_TextChanged and SzabadKereses.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_KeresesFajtak = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() {Kod=0,Nev="Kód keresése"},
            new KodTablaClass() {Kod=1,Nev="Eazon keresése"},
            new KodTablaClass() {Kod=2,Nev="Keresés tetszőleges kifejezésre " },
        };

        short m_KeresesFajta = 0;
        public short KeresesFajta
        {
            get { return m_KeresesFajta; }
            set
            {
                // Changing the mode also changes the label text, the free-search flag and the
                // button text, so their notifications are raised here as well.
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
            get { return m_KeresesFajtak; }
        }

        String m_Keresett = string.Empty;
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
                switch (m_KeresesFajta)
                {
                    case 0: return "Keresés kódra";
                    case 1: return "Keresés EAzonra";
                    case 2: return "Keresés tetszőleges kifejezésre";
                }
                return "";
            }
        }

        /// <summary>
        /// Moves the current row to the first row whose key starts with the typed text, ignoring
        /// case. In mode 0 the key is Kod and in mode 1 it is EAzon. An empty text does nothing and
        /// leaves the selection where it was.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string word = (sender as TextBox).Text;
            if (word != "")
            {
                switch (m_KeresesFajta)
                {
                    case 0:
                        foreach (EditableApehnyomtKepletRecord rec in ApehNyomtKepletRecords)
                        {
                            // The key is cut to the typed length before comparing. For example,
                            // typing "ab" against Kod "ABC12" compares "AB" with "AB" and matches.
                            // A Kod "A" is cut to "A", which does not equal "AB".
                            if (rec.Kod.Substring(0, Math.Min(word.Length, rec.Kod.Length)).ToUpper() == word.ToUpper())
                            {
                                ApehNyomtKepletRecords.MoveCurrentTo(rec);
                                // SelectedItem already points at the newly current row through the
                                // grid's binding, so the grid scrolls to the match.
                                ApehNyomtKepletDataGrid.ScrollIntoView(ApehNyomtKepletDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableApehnyomtKepletRecord rec in ApehNyomtKepletRecords)
                        {
                            if (rec.EAzon.Substring(0, Math.Min(word.Length, rec.EAzon.Length)).ToUpper() == word.ToUpper())
                            {
                                ApehNyomtKepletRecords.MoveCurrentTo(rec);
                                ApehNyomtKepletDataGrid.ScrollIntoView(ApehNyomtKepletDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    // Mode 2 does no live search here. Free-text matching goes through the filter
                    // button instead.
                    case 2:
                        break;

                }
            }
        }

        bool m_Szures = false;
        public bool Szures
        {
            get { return m_Szures; }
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
                if (m_Szures) return "Szűrés feloldása";
                else return "Szűrés";
            }
        }

        public bool SzabadKereses
        {
            get { return m_KeresesFajta == 2; }
        }

        /// <summary>
        /// Toggles the view filter. Clearing it shows all rows again; setting it keeps only rows
        /// whose text fields contain Keresett.
        /// </summary>
        private void SzuresButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Szures)
            {
                Szures = false;
                ApehNyomtKepletRecords.Filter = null;
            }
            else
            {
                this.Szures = true;
                // The predicate reads m_Keresett each time it runs. A later change to Keresett is
                // applied only when the filter is assigned again.
                ApehNyomtKepletRecords.Filter = null;
                ApehNyomtKepletRecords.Filter = new Predicate<object>(SzurtFilterRecords);
            }
        }

        /// <summary>
        /// Matches, ignoring case, when Keresett occurs in the formula, the condition, the interval
        /// start, the interval end or the tax identifier. An empty Keresett matches every row.
        /// </summary>
        bool SzurtFilterRecords(object obj)
        {
            EditableApehnyomtKepletRecord rec = obj as EditableApehnyomtKepletRecord;
            if ((rec != null && rec.Keplet.ToUpper().Contains(m_Keresett.ToUpper()))
                || (rec.Feltetel.ToUpper().Contains(m_Keresett.ToUpper()))
                || (rec.IntervallKezd.ToUpper().Contains(m_Keresett.ToUpper()))
                || (rec.IntervallVeg.ToUpper().Contains(m_Keresett.ToUpper()))
                || (rec.AdoAzon.ToUpper().Contains(m_Keresett.ToUpper())))
            {
                return true;
            }
            return false;
        }



        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            // Opens an edit transaction on the current record, which Tarol commits with EndEdit
            // and Megsem rolls back with CancelEdit. Edital reflects that state to the bindings.
            m_ApehNyomtKepletRecord.BeginEdit();
            Edital = true;
        }

        private void ButtonBezar_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            String ret = String.Empty;
            // The row parameters are serialized into the record's sorparam field before saving, so
            // the stored row carries the edited parameters.
            m_ApehNyomtKepletRecord.Record.sorparam = dbclient.ApehnyomtparXmlbe(m_ApehNyomtKepletRecord.SorParam);
            // On failure the provider's message in ret is shown, and the record stays in edit mode
            // so the user can correct it or cancel.
            if (dbclient.ApehNyomtKepletMuv(m_ApehNyomtKepletRecord.Record, 1, ref ret))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_ApehNyomtKepletRecord.EndEdit();
                Edital = false;
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + ret, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_ApehNyomtKepletRecord.CancelEdit();
            Edital = false;
        }

        int m_ErrorCount = 0;
        /// <summary>
        /// Keeps a running count of binding validation errors: each added error increments it and
        /// each removed error decrements it. The count drives Tarolhat.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }



        private void SzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the formula editor on a separate wrapper around the current row's Record and
            // evaluator. The result is copied back only through kepletwind_Closed.
            ApehNyomtKepletSzerkesztPopup kepletwind = new ApehNyomtKepletSzerkesztPopup(dbclient, new EditableApehnyomtKepletRecord(dbclient, m_ApehNyomtKepletRecord.Record, m_ApehNyomtKepletRecord.Kifkiert));
            kepletwind.Owner = Application.Current.MainWindow;
            kepletwind.WindowTitle = "Képlet szerkesztés - " + m_ApehNyomtKepletRecord.NyomtipAzon + ": " + m_ApehNyomtKepletRecord.Kod;
            kepletwind.Ev = m_ApehNyomtKepletRecord.Ev;
            kepletwind.Closed += new EventHandler(kepletwind_Closed);
            kepletwind.ShowDialog();

        }
        void kepletwind_Closed(object sender, EventArgs e)
        {
            ApehNyomtKepletSzerkesztPopup kepletwind = sender as ApehNyomtKepletSzerkesztPopup;
            if (kepletwind != null)
            {
                kepletwind.Closed -= new EventHandler(kepletwind_Closed);
                // Only an editor closed with a true DialogResult writes its formula into the
                // current record. Any other close leaves the record unchanged.
                if (kepletwind.DialogResult.HasValue && kepletwind.DialogResult.Value)
                {
                   
                    m_ApehNyomtKepletRecord.Keplet = kepletwind.ApehKepletRecord.Keplet;
                   
                }
            }
        }

        /// <summary>
        /// Records which field the expression editor is working on (0 for interval start, 1 for
        /// interval end, 2 for condition) and which prefix was removed before editing. KifwindHiv
        /// and kifwind_Closed share both values.
        /// </summary>
        short m_SzerkesztettFajta = 0;
        String m_SzerkesztettKezd = String.Empty;

        private void KezdetSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            m_SzerkesztettFajta = 0;
            KifwindHiv(m_ApehNyomtKepletRecord.IntervallKezd);
          
        }

        /// <summary>
        /// Removes a leading "=" or "*=" from the field value, remembers it in m_SzerkesztettKezd,
        /// and opens the expression editor on the remainder. For example, "=X+1" opens the editor
        /// on "X+1"; if the editor returns "X+2", the field becomes "=X+2". A value with neither
        /// prefix opens the editor with an empty expression.
        /// </summary>
        private void KifwindHiv(String keplet)
        {

            m_SzerkesztettKezd = String.Empty;

            String vizsgkeplet = String.Empty;
            if (keplet.Trim().Length > 0)
            {
                // The "=" test comes first, so a value starting with "=" is never tested for "*=".
                if (keplet.Trim().Substring(0, 1) == "=")
                {
                    m_SzerkesztettKezd = "=";
                    if (keplet.Length > 1)
                    {
                        vizsgkeplet = keplet.Substring(1, keplet.Length - 1);
                    }
                    else
                    {
                        vizsgkeplet = String.Empty;
                    }
                }
                else
                {
                    if (keplet.Trim().Length > 1)
                    {
                        if (keplet.Trim().Substring(0, 2) == "*=")
                        {
                            m_SzerkesztettKezd = "*=";
                            if (keplet.Length > 2)
                            {
                                vizsgkeplet = keplet.Substring(2, keplet.Length - 2);
                            }
                            else
                            {
                                vizsgkeplet = String.Empty;
                            }
                        }
                    }
                }
            }

            KifSzerkWindow kifwind = new KifSzerkWindow(dbclient, vizsgkeplet, m_ApehNyomtKepletRecord.Kifkiert);

            kifwind.Owner = this;
            String title = "Kifejezés szerkesztő - " + m_ApehNyomtKepletRecord.NyomtipAzon + ": " + m_ApehNyomtKepletRecord.Kod;
            // The title names the edited field, based on m_SzerkesztettFajta as set by the button
            // handler before this call.
            switch (m_SzerkesztettFajta)
            {
                case 0: title += " - Intervallum kezdete"; break;
                case 1: title += " - Intervallum vége"; break;
                case 2: title += " - Oldal megjelenítésének feltétele"; break;
            }
            kifwind.WindowTitle = title;
            kifwind.SzamfejtPar = false;
            kifwind.Ev = m_ApehNyomtKepletRecord.Ev;
            kifwind.Closed += new EventHandler(kifwind_Closed);
            kifwind.ShowDialog();
        }

        void kifwind_Closed(object sender, EventArgs e)
        {
            KifSzerkWindow kepletwind = sender as KifSzerkWindow;
            if (kepletwind != null)
            {
                kepletwind.Closed -= new EventHandler(kepletwind_Closed);
                if (kepletwind.DialogResult.HasValue && kepletwind.DialogResult.Value)
                {
                    
                    // Puts back the prefix removed by KifwindHiv and stores the result in the
                    // field chosen by m_SzerkesztettFajta.
                    switch (m_SzerkesztettFajta)
                    {
                        case 0: m_ApehNyomtKepletRecord.IntervallKezd = m_SzerkesztettKezd + kepletwind.Kifejezes; break;
                        case 1: m_ApehNyomtKepletRecord.IntervallVeg = m_SzerkesztettKezd + kepletwind.Kifejezes; break;
                        case 2: m_ApehNyomtKepletRecord.Feltetel = m_SzerkesztettKezd + kepletwind.Kifejezes; break;
                    }

                }
            }
        }

        private void VegSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            // The field index must be set before KifwindHiv, because the title and the write-back
            // in kifwind_Closed both read it.
            m_SzerkesztettFajta = 1;
            KifwindHiv(m_ApehNyomtKepletRecord.IntervallVeg);
        }

        private void FeltetelSzerkesztButton_Click(object sender, RoutedEventArgs e)
        {
            // Index 2 targets Feltetel, the page display condition, through the same prefix
            // handling as the interval fields.
            m_SzerkesztettFajta = 2;
            KifwindHiv(m_ApehNyomtKepletRecord.Feltetel);
        }

      
    }


}
