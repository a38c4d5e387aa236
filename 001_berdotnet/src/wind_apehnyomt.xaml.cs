/*
 * Shows the form records (ApehNyomt) of one year and one kind in a sortable, searchable grid, and
 * lets the user edit, delete, import and export them. LoadDataToGrid is the one path that refills
 * m_ApehNyomts from dbclient and rebinds the default collection view; the button, combo and popup
 * handlers either call it or refresh that view, and a reload keeps the current item by matching
 * NyomtipAzon. Import reads either a line-based parameter file made of ^marker lines and
 * pipe-separated ^fields records, or a CSV, and writes through its own berdataprovider inside a
 * transaction. Export writes the same parameter format that the import reads back, optionally
 * packed into a password-protected zip.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Win32;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_ApehNyomt.xaml
    /// </summary>
    public partial class wind_ApehNyomt : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the setters below. The XAML bindings listen to it because the constructor
        /// makes this control its own DataContext.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Default view over m_ApehNyomts. It holds the sort and the current item that the edit,
        /// delete, search and parameter buttons act on. It is null until the first LoadDataToGrid
        /// call, which the constructor makes.
        /// </summary>
        private ICollectionView m_ApehNyomtsView = null;
        /// <summary>
        /// The single backing collection. LoadDataToGrid clears and refills this same instance
        /// rather than replacing it, so the default view obtained for it stays bound to the grid's
        /// data.
        /// </summary>
        private ObservableCollection<EditableApehNyomtRecord> m_ApehNyomts;
        /// <summary>
        /// Provider handed in by the owner. Grid reads, edits, deletes and export reads go through
        /// it, while both imports open a separate berdataprovider so that they can run inside their
        /// own transaction.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Kind filter sent to GetAllApehNyomt. It holds a Kod from NyomtatvanyFajtak, either 0 or
        /// 1.
        /// </summary>
        private short m_Fajta;
        /// <summary>
        /// Year used for loading, for checking imported files and for export. It starts at
        /// prgvar.Aktidoszak_id.
        /// </summary>
        private short m_Ev;
        public wind_ApehNyomt(berdataprovider DBClient)
        {
            InitializeComponent();
            // Set after InitializeComponent and before the first load, so the bindings resolve
            // against the properties of this control and see ApehNyomtRecords as soon as it is
            // assigned.
            this.DataContext = this;
            dbclient = DBClient;
            m_Ev = prgvar.Aktidoszak_id;
            // Kind 0 is the first entry of NyomtatvanyFajtak, so the combo and the loaded data
            // start in step.
            m_Fajta = 0;
            m_ApehNyomts = new ObservableCollection<EditableApehNyomtRecord>();
            // Loads before the control is shown, so m_ApehNyomtsView is already set when a button
            // handler first reads CurrentItem.
            LoadDataToGrid(null);
        }

     
        public ICollectionView ApehNyomtRecords
        {
            get
            {
                return m_ApehNyomtsView;
            }
            set
            {
                m_ApehNyomtsView = value;


                // VanApehNyomt is computed from the collection count and has no setter of its own.
                // It is notified here because every reload assigns this property, so the flag is
                // re-read after each load.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtRecords"));

                    PropertyChanged(this, new PropertyChangedEventArgs("VanApehNyomt"));
                }
            }
        }
        public bool VanApehNyomt
        {
            get
            {
                // Only true when at least one record is loaded. The constructor always creates the
                // collection, so in practice an empty grid gives false.
                if (m_ApehNyomts == null)
                    return false;
                else
                    return (m_ApehNyomts.Count > 0);
            }
        }

        public short Ev
        {
            get
            {
                return m_Ev;
            }
            set
            {
                // Only stores and notifies. The grid is reloaded for the new year by
                // comboBoxidoszak_SelectionChanged, not by this setter.
                m_Ev = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }
        }

        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                // Passes prgvar.idoszakok through as the item source for the period combo.
                return prgvar.idoszakok;
            }
        }

        public short Fajta
        {
            get
            {
                return m_Fajta;
            }
            set
            {
                // Only stores and notifies. The reload for the new kind happens in
                // fajtaCombo_SelectionChanged.
                m_Fajta = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Fajta"));
             
                }
            }
        }
        /// <summary>
        /// Static, so every instance shares one list. Kod is the value that ends up in m_Fajta and
        /// is used as the kind filter on load.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_NyomtatvanyFajtak = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() {Kod=0,Nev="NAV nyomtatványok" },
            new KodTablaClass() {Kod=1,Nev="NEAK nyomtatványok" }
        };
        public ObservableCollection<KodTablaClass> NyomtatvanyFajtak { get { return m_NyomtatvanyFajtak; } }

  
        /// <summary>
        /// Code 0, 1 or 2 from Sorrendek. The same code picks the sort column in SetOrder, the
        /// searched field in KeresTextBox_TextChanged and the prompt in KeresSzoveg, so a new entry
        /// in Sorrendek needs a matching case in all three switches.
        /// </summary>
        private short m_Sorrend = 0;
        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            set
            {

                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    // KeresSzoveg has no setter and depends on m_Sorrend, so its change is
                    // announced together with Sorrend.
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        /// <summary>
        /// Codes 0, 1 and 2 stand for NyomtipAzon, NyomtMegnev and NyomtAnykNev, in that order, in
        /// both the sort and the search.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass(){Kod=0,Nev="Azonosító"},
            new KodTablaClass(){Kod=1,Nev="Megnevezés"},
            new KodTablaClass(){Kod=2,Nev="ANYK azonosító"}
        };

        public ObservableCollection<KodTablaClass> Sorrendek { get { return m_Sorrendek; } }



        /// <summary>
        /// Stored and notified only. The search itself reads the text box text directly in
        /// KeresTextBox_TextChanged.
        /// </summary>
        private string m_Keresett = string.Empty;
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
                // A code outside 0..2 falls through to the empty prompt.
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés az azonosítóra";
                    case 1:
                        return "Keresés a megnevezésre";
                    case 2:
                        return "Keresés az ANYK azonosítóra";
                }
                return "";
            }
        }
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when the view has no current item, for example when the list is empty.
            if (m_ApehNyomtsView.CurrentItem != null)
            {
                // The popup receives the same record object that the view holds, not a copy made
                // here.
                ApehNyomtAdatBekerPopup adatbekerpop = new ApehNyomtAdatBekerPopup(dbclient, (EditableApehNyomtRecord)m_ApehNyomtsView.CurrentItem);
                adatbekerpop.Owner = Window.GetWindow(this);
                adatbekerpop.WindowTitle = "ANYK nyomtatvány adatainak módosítása - " + ((EditableApehNyomtRecord)m_ApehNyomtsView.CurrentItem).NyomtipAzon;
                // Attached before ShowDialog so it runs when the dialog closes; the handler
                // removes itself again.
                adatbekerpop.Closed += new EventHandler(ApehNyomtAdatBekerPopup_Closed);
                adatbekerpop.ShowDialog();
            }
        }

        private void ApehNyomtAdatBekerPopup_Closed(object sender, EventArgs e)
        {
            ApehNyomtAdatBekerPopup ApehNyomtAdatBekerPopup = sender as ApehNyomtAdatBekerPopup;
            if (ApehNyomtAdatBekerPopup != null)
            {
                ApehNyomtAdatBekerPopup.Closed -= ApehNyomtAdatBekerPopup_Closed;
                // DialogResult is nullable. Only an explicit true counts as a saved edit.
                if (ApehNyomtAdatBekerPopup.DialogResult.HasValue && ApehNyomtAdatBekerPopup.DialogResult.Value)
                {
                    // Refresh re-applies the sort to the same record objects that were handed to
                    // the popup. Nothing is read again from the database here.
                    ApehNyomtRecords.Refresh();
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_ApehNyomtsView.CurrentItem != null)
            {
                // Nothing is deleted unless the user confirms with OK.
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", 
                    MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableApehNyomtRecord aktrec = (EditableApehNyomtRecord)m_ApehNyomtsView.CurrentItem;
                    string errormess = string.Empty;
                    // Operation code 2 is used for deletion. MezoUpdate and the CSV import use 0
                    // when a record does not exist yet and 1 when it does. On failure the provider
                    // fills errormess.
                    if (!dbclient.ApehNyomtMuv(aktrec.Record, 2, ref errormess))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" +Environment.NewLine + errormess, "Hiba",
                           MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        // Reloaded with null because the deleted record can no longer become
                        // current, so the first record in sort order is selected. After a failed
                        // delete the grid is left as it was.
                        LoadDataToGrid(null);
                    }
                }
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Re-sorts the existing view with the current m_Sorrend. Nothing is reloaded.
            SetOrder();
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The search reads the box text directly, not the Keresett property.
            string keresett = (sender as TextBox).Text;
            // Empty text leaves the current item where it is.
            if (keresett != "")
            {


                // The searched field follows the sort code, so the first match found in view order
                // is also the first in sort order.
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (EditableApehNyomtRecord aktrec in ApehNyomtRecords)
                        {
                            // Case-insensitive prefix test on NyomtipAzon. Only the first
                            // min(search length, field length) characters are compared. For field
                            // "ABC", the search "ab" compares "AB" with "AB" and matches, while
                            // "ABCD" compares "ABC" with "ABCD" and does not.
                            if (aktrec.NyomtipAzon.Substring(0, Math.Min(keresett.Length, aktrec.NyomtipAzon.Length)).ToUpper() == keresett.ToUpper())
                            {
                                // Moves the view's current item and then scrolls to the grid's
                                // SelectedItem, which is expected to have followed MoveCurrentTo.
                                // Only the first match is taken.
                                ApehNyomtRecords.MoveCurrentTo(aktrec);
                                ApehNyomtListDataGrid.ScrollIntoView(ApehNyomtListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableApehNyomtRecord aktrec in ApehNyomtRecords)
                        {
                            // Same prefix test as above, applied to NyomtMegnev.
                            if (aktrec.NyomtMegnev.Substring(0, Math.Min(keresett.Length, aktrec.NyomtMegnev.Length)).ToUpper() == keresett.ToUpper())
                            {
                                ApehNyomtRecords.MoveCurrentTo(aktrec);
                                ApehNyomtListDataGrid.ScrollIntoView(ApehNyomtListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 2:
                        foreach (EditableApehNyomtRecord aktrec in ApehNyomtRecords)
                        {
                            // Same prefix test as above, applied to NyomtAnykNev.
                            if (aktrec.NyomtAnykNev.Substring(0, Math.Min(keresett.Length, aktrec.NyomtAnykNev.Length)).ToUpper() == keresett.ToUpper())
                            {
                                ApehNyomtRecords.MoveCurrentTo(aktrec);
                                ApehNyomtListDataGrid.ScrollIntoView(ApehNyomtListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                } 
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Remembers the current record so that the reload can select the same form again.
            EditableApehNyomtRecord jelenlegi = null;
            if (m_ApehNyomtsView != null)
            {
                if (m_ApehNyomtsView.CurrentItem != null)
                {
                    jelenlegi = (EditableApehNyomtRecord)m_ApehNyomtsView.CurrentItem;
                }
            }
            // A null here means nothing was current, and LoadDataToGrid then selects the first
            // record.
            LoadDataToGrid(jelenlegi);
        }

        private void fajtaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A kind change selects the first record, because the old one may not belong to the
            // new kind.
            LoadDataToGrid(null);
        }

        /// <summary>
        /// Replaces the whole sort with one ascending column. A code outside 0..2 leaves the
        /// previous sort in place.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    ApehNyomtRecords.SortDescriptions.Clear();
                    ApehNyomtRecords.SortDescriptions.Add(new SortDescription("NyomtipAzon", ListSortDirection.Ascending));
                    break;
                case 1:
                    ApehNyomtRecords.SortDescriptions.Clear();
                    ApehNyomtRecords.SortDescriptions.Add(new SortDescription("NyomtMegnev", ListSortDirection.Ascending));
                    break;
                case 2:
                    ApehNyomtRecords.SortDescriptions.Clear();
                    ApehNyomtRecords.SortDescriptions.Add(new SortDescription("NyomtAnykNev", ListSortDirection.Ascending));
                    break;
            }
        }

        /// <summary>
        /// Reloads the records of m_Ev and m_Fajta and restores the current item. A null aktrec
        /// means select the first record in sort order.
        /// </summary>
        private void LoadDataToGrid(EditableApehNyomtRecord aktrec)
        {
            // Cleared and refilled in place, so the default view keeps pointing at the same
            // collection.
            m_ApehNyomts.Clear();
            List<ApehNyomt> ApehNyomtlist = dbclient.GetAllApehNyomt(m_Ev, m_Fajta, false);
            foreach (ApehNyomt t in ApehNyomtlist)
            {
                // Each database record is wrapped for editing and shares dbclient with this
                // control.
                EditableApehNyomtRecord aktapehnyomt = new EditableApehNyomtRecord(dbclient, t);
                m_ApehNyomts.Add(aktapehnyomt);
            }
             
            // WPF keeps one default view per source collection, so repeated loads get back the
            // same view. The assignment still goes through the setter, so ApehNyomtRecords and
            // VanApehNyomt are notified after every load.
            ApehNyomtRecords = CollectionViewSource.GetDefaultView(m_ApehNyomts);
            // The sort is set and the view refreshed before the current item is chosen, so "first"
            // means first in the sorted order.
            SetOrder();
            ApehNyomtRecords.Refresh();
            if (aktrec == null)
                ApehNyomtRecords.MoveCurrentToFirst();
            else
            {
                // Looks up the earlier form by NyomtipAzon alone, since the record objects are new
                // after the reload. If that form was deleted or belongs to another kind, no match
                // is found and the first record becomes current.
                bool volt = false;
                foreach (EditableApehNyomtRecord k in ApehNyomtRecords)
                {
                    if (k.NyomtipAzon == aktrec.NyomtipAzon)
                    {
                        ApehNyomtRecords.MoveCurrentTo(k);
                        volt = true;
                        break;
                    }
                }
                if (!volt)
                    ApehNyomtRecords.MoveCurrentToFirst();
            }
        }


        #region IMPORT

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change of period reloads the grid and selects the first record.
            LoadDataToGrid(null);
        }

        /// <summary>
        /// The popup only chooses the import source. The import itself runs in
        /// ApehImportPopup_Closed.
        /// </summary>
        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            // ANYK nyomtatványok importálása
            ApehImportPopup adatbekerpop = new ApehImportPopup();
            adatbekerpop.Owner = Window.GetWindow(this);
            adatbekerpop.WindowTitle = "Import forrás kiválasztása";
            adatbekerpop.Closed += new EventHandler(ApehImportPopup_Closed);
            adatbekerpop.ShowDialog();
        }

        private void ApehImportPopup_Closed(object sender, EventArgs e)
        {
            ApehImportPopup ApehImportPopup = sender as ApehImportPopup;
            if (ApehImportPopup != null)
            {
                ApehImportPopup.Closed -= ApehImportPopup_Closed;
                if (ApehImportPopup.DialogResult.HasValue && ApehImportPopup.DialogResult.Value)
                {
                    // Parameter true means the line-based parameter file; otherwise the CSV import
                    // runs.
                    if (ApehImportPopup.Parameter)
                    {
                        MinovelNyomtParamBetolt();
                    }
                    else
                    {
                        ApehCSVBetolt();
                    }
                }
                // The grid is reloaded even when the popup was cancelled, and it keeps the current
                // form if that form still exists.
                EditableApehNyomtRecord jelenlegi = null;
                if (m_ApehNyomtsView != null)
                {
                    if (m_ApehNyomtsView.CurrentItem != null)
                    {
                        jelenlegi = (EditableApehNyomtRecord)m_ApehNyomtsView.CurrentItem;
                    }
                }
                LoadDataToGrid(jelenlegi);
            }

        }

        /// <summary>
        /// Imports selected forms from a parameter file. The file is scanned once to list its
        /// forms, and then scanned again for each selected form.
        /// </summary>
        private void MinovelNyomtParamBetolt()
        {
            // Set by ParamNyomtBeolvas and passed on to each EgyInfoNyomtBeolvas call. It tells
            // MezoUpdate whether the file carries the nyomtip_inf field.
            bool netesparam = false;
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "Infotéka ANYK Nyomtatvány paraméter (*.any)|*.any";
            string _errormess = string.Empty;
            // Process open file dialog box results   

            if (openFileDialog.ShowDialog() == true)
            {
                // Open document   
                string fileName = openFileDialog.FileName;
                if (File.Exists(fileName))
                {
                    // Read with code page 1250, the same encoding that Kijeloltkiir writes with.
                    // All lines are held in memory for the scans that follow.
                    string[] beolvasott = File.ReadAllLines(fileName, Encoding.GetEncoding(1250));
                    ObservableCollection<EditableApehNyomtRecord> BetoltendoNyomtatvanyok = new ObservableCollection<EditableApehNyomtRecord>();
                    // The new collection created on the line above is replaced by the list that
                    // ParamNyomtBeolvas returns.
                    BetoltendoNyomtatvanyok = ParamNyomtBeolvas(beolvasott,false, ref netesparam);
                    // An empty list ends the import silently. This happens when the file has the
                    // wrong year or name header, or has no NYT records.
                    if (BetoltendoNyomtatvanyok.Count > 0)
                    {
                        // Counter for the progress label. It is captured by the worker lambda and
                        // only advanced for forms that were imported.
                        int ii = 1;
                        // Forms that are not yet in the database arrive preselected and existing
                        // ones unselected, as ParamNyomtBeolvas set them. The user can select
                        // existing forms to overwrite them.
                        ApehImportSelectPopup protlistselect = new ApehImportSelectPopup(BetoltendoNyomtatvanyok);

                        protlistselect.WindowTitle = "ANYk nyomtatványok importálása";
                        protlistselect.Szoveg1 = "A következő nyomtatványokat importálom";
                        protlistselect.Szoveg2 = "( Azok a nyomtatványok, melyek nincsenek kijelölve,  már léteznek. Ha azt szeretné, hogy felülírjam jelölje ki őket!)";
                        protlistselect.GombSzoveg = "Import";

                        if (protlistselect.ShowDialog() == true)
                        {
                            // Counted after the dialog closes, so it reflects the user's final
                            // selection. It is the total shown as "ii/total" in the progress text.
                            int betoltendodb = BetoltendoNyomtatvanyok.Where(any => any.NyomtKijelolt).Count();
                            if (betoltendodb > 0)
                            {
                                Mouse.OverrideCursor = Cursors.Wait;
                                // The per-form work runs in the progress dialog callback, and bw
                                // is the handle that Report needs.
                                ProgressDialog.ProgressDialogResult pd = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "ANYK nyomtatvány paraméterek beolvasása...", (bw) =>
                                {
                                    foreach (EditableApehNyomtRecord aktany in BetoltendoNyomtatvanyok)
                                    {
                                        if (aktany.NyomtKijelolt)
                                        {
                                            ProgressDialog.ProgressDialog.Report(bw, ii.ToString() + "/" + betoltendodb.ToString() + "  " + aktany.NyomtipAzon);
                                            // Each form is imported with its own transaction. The
                                            // loop stops at the first failing form, but forms
                                            // imported before it stay committed.
                                            if (EgyInfoNyomtBeolvas(aktany.Ev,aktany.NyomtipAzon,beolvasott, ref _errormess,netesparam) == false)
                                            {
                                                break;
                                            }
                                            ii++;
                                        }
                                    }
                                }, ProgressDialog.ProgressDialogSettings.WithSubLabel);
                                Mouse.OverrideCursor = null;
                                // _errormess is captured by the lambda and holds the message of
                                // the form that failed. It is shown only after the progress dialog
                                // has returned.
                                if (!string.IsNullOrWhiteSpace(_errormess))
                                {
                                    MessageBox.Show(_errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                }

                            }
                            
                        }
                    }
                }
            }
        }
      
        /// <summary>
        /// Builds the list of forms found in the NYT section of the file, checking the year and
        /// name headers on the way. CsakValtozott drops forms whose stored date is not older than
        /// the file's date. netes reports whether the file carries the program marker that
        /// Kijeloltkiir writes.
        /// </summary>
        private ObservableCollection<EditableApehNyomtRecord> ParamNyomtBeolvas(string[] beolvasott, bool CsakValtozott,ref bool netes)
        {
            // Reset first, so the flag only turns true when this file contains the matching
            // ^program line.
            netes = false;
            ObservableCollection<EditableApehNyomtRecord> NyomtAl = new ObservableCollection<EditableApehNyomtRecord>();
            string aktiv = string.Empty;
            foreach (string sor in beolvasott)
            {
                bool joki = true;
                // The first 10 characters hold the marker and the value starts at index 10.
                // Kijeloltkiir pads every marker to 10 characters, for example "^ev" plus seven
                // spaces, so Substring(10, 4) yields the four-digit year it wrote.
                string a_kod = sor.Substring(0, 10);
                // The year on the ^ev line must equal m_Ev as text, otherwise the scan stops.
                if (a_kod.AllTrim().ToUpper() == "^EV")
                {
                    aktiv = sor.Substring(10, 4).ToUpper();
                    if (aktiv != m_Ev.ToString())
                    {
                        joki = false;
                    }
                }
                // Exactly 18 characters are compared, which is the length of the name that
                // Kijeloltkiir writes on its ^name line.
                if (a_kod.AllTrim().ToUpper() == "^NAME")
                {
                    aktiv = sor.Substring(10, 18);
                    if (aktiv != "APEH nyomtatványok")
                    {
                        joki = false;
                    }

                }
                // On a wrong year or name the message is shown and the scan stops. The forms
                // collected before that line are still returned.
                if (!joki)
                {
                    MessageBox.Show("A paraméter állomány nem ANYK nyomtatványokat vagy nem az aktuális évhez tartozó adatokat tartalmaz!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    break;
                }

                // This comparison and the ^tablename and ^fields checks below are case-sensitive,
                // unlike the ^ev and ^name checks above. They match the lowercase markers that
                // Kijeloltkiir writes.
                if (a_kod.AllTrim() == "^program")
                {
                    string program = sor.Substring(10, 7).ToUpper();
                    // The seven characters after the marker equal the value Kijeloltkiir writes on
                    // its ^program line, so files exported by this control set netes to true.
                    if (program == "BER.NET") netes = true;
                }
                if (a_kod.AllTrim() == "^tablename")
                {
                    // aktiv now names the current section. It also briefly holds the year or name
                    // text from the header lines, but only "NYT" turns on record reading.
                    aktiv = sor.Substring(10, 3).ToUpper();

                }
                if (aktiv == "NYT")
                {
                    if (a_kod.AllTrim() == "^fields")
                    {
                        // Only the fields the selection list shows are filled here. MezoUpdate
                        // reads the full record again from the line during the actual import.
                        EditableApehNyomtRecord nytrec = new EditableApehNyomtRecord(dbclient);
                        nytrec.Ev = m_Ev;
                        nytrec.NyomtipAzon = strproc.kikap(0, sor);
                        nytrec.NyomtMegnev = strproc.kikap(1, sor);
                        // Field 3 is the table number. Field 2 is skipped here, because
                        // Kijeloltkiir always writes the constant 0 there.
                        nytrec.Tablazat = Int16.Parse(strproc.kikap(3, sor));
                        string mezo = strproc.kikap(4, sor);
                        if (!string.IsNullOrWhiteSpace(mezo))
                        {
                            // An empty field 4 gives a null date. Kijeloltkiir writes this date as
                            // yyyy.MM.dd.
                            nytrec.NyomtipFriss = Convert.ToDateTime(mezo);
                        }
                        else
                        {
                            nytrec.NyomtipFriss = null;
                        }
                        bool hozza = true;
                        string xx = string.Empty;
                        // The message output of ApehNyomtExist is received into xx and not used
                        // here.
                        if (dbclient.ApehNyomtExist(m_Ev, nytrec.NyomtipAzon, ref xx))
                        {
                            if (CsakValtozott)
                            {
                                ApehNyomt AktNyomt = dbclient.GetApehNyomt(m_Ev, nytrec.NyomtipAzon);
                                // Only used when CsakValtozott is true, and the one caller passes
                                // false. In the comparison, a null date on either side makes >=
                                // false, so the form is kept.
                                if (AktNyomt.nyomtip_friss >= nytrec.NyomtipFriss)
                                {
                                    hozza = false;
                                }

                            }
                            // Existing forms start unselected and new ones selected. This matches
                            // the explanation text shown in the selection popup.
                            nytrec.NyomtKijelolt = false;
                        }
                        else
                        {
                            nytrec.NyomtKijelolt = true;
                        }
                        if (hozza)
                        {
                            NyomtAl.Add(nytrec);
                        }
                    }
                }
            }

          

            return NyomtAl;
        }

        /// <summary>
        /// Imports one form from the scanned lines. First all of the form's formulas are deleted,
        /// then every NYT and NYO line whose first field equals NyomtipAzon is written through
        /// MezoUpdate. All of this runs in one transaction, which is committed only if every step
        /// succeeded.
        /// </summary>
        private bool EgyInfoNyomtBeolvas(int NyEv, string NyomtipAzon, string[] beolvasott, ref string errormess, bool netes)
        {
            // Nyomtatvány paraméterek      
            bool ok = true;
            // A separate provider and connection are opened for each form, so one form's rollback
            // does not touch forms that were already imported.
            berdataprovider dbc = new berdataprovider();
            dbc.kkdc.Connection.Open();
            DbTransaction transaction = dbc.kkdc.Connection.BeginTransaction();
            try
            {
                errormess = string.Empty;
                // The formulas are deleted first so that the file's NYO lines fully replace them.
                // Formulas that the file does not list for this form are gone after a successful
                // import.
                ok = dbc.ApehNyomDeleteAllKeplet(NyEv, NyomtipAzon, ref errormess);
                if (ok)
                {
                    string Tablanev = string.Empty;
                    // Végigmegyek a beolvasott blokkon
                    foreach (string Sor in beolvasott)
                    {
                        // Same 10-character marker layout as in ParamNyomtBeolvas. The section
                        // name is kept in Tablanev and passed to MezoUpdate.
                        string a_kod = Sor.Substring(0, 10);
                        if (a_kod.AllTrim() == "^tablename")
                        {
                            Tablanev = Sor.Substring(10, 3).ToUpper();
                        }
                        else if (a_kod.AllTrim() == "^fields")
                        {

                            // An exception from one line records its message and stops this
                            // form, so its transaction is rolled back.
                            try
                            {
                                // Lines belonging to other forms in the same file are skipped.
                                if (strproc.kikap(0, Sor) == NyomtipAzon)
                                {
                                    ok = MezoUpdate(dbc, NyEv, NyomtipAzon, Sor, Tablanev, ref errormess,netes);
                                    if (ok == false)
                                    {
                                        break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                errormess = ex.Message;
                                ok = false;
                                break;
                            }
                        }

                    }
                    // Commit only when every matching line was written. A failing MezoUpdate rolls
                    // back the deletion as well.
                    if (ok) transaction.Commit(); else transaction.Rollback();
                }
            }
        
           
            catch (Exception ex)
            {
                // Errors from opening, the deletion or the commit land here. The transaction is
                // rolled back and the message is handed back through errormess.
                ok = false;
                errormess = ex.Message;
                if (transaction != null) transaction.Rollback();
            }
            finally
            {
                // Runs on every path, including after a rollback, and disposes the provider
                // created for this form.
                if (dbc.kkdc.Connection.State == System.Data.ConnectionState.Open) dbc.kkdc.Connection.Close();
                dbc.Dispose();
            }
            return ok;
        }

        /// <summary>
        /// Upserts one ^fields line according to its section. NYT lines become ApehNyomt records
        /// and NYO lines become ApehNyomtKeplet records. For any other section nothing is written
        /// and true is returned.
        /// </summary>
        private bool MezoUpdate(berdataprovider dbc, int NyEv, string NyomtipAzon, string Sor,
            string TablaNev, ref string errormess,bool netes)
        {
            bool ok = true;
            errormess = string.Empty;
            string mezo = string.Empty;
            // The NYT field layout follows Kijeloltkiir: 0 id, 1 name, 2 constant, 3 table, 4
            // date, 5 link id, 6 parent, 7 kind, 8 ANYK name, 9 info. Field 2 is not read.
            if (TablaNev.AllTrim() == "NYT")
            {

                ApehNyomt aktnyomt = new ApehNyomt();
                aktnyomt.ev = (Int16)NyEv;
                aktnyomt.nyomtip_azon = strproc.kikap(0, Sor);
                aktnyomt.megnev = strproc.kikap(1, Sor);
                // The table number is required. An empty or non-numeric value throws, and
                // EgyInfoNyomtBeolvas turns that into the form's error message.
                aktnyomt.tablazat = Int16.Parse(strproc.kikap(3, Sor));
                mezo = strproc.kikap(4, Sor);

                if (!string.IsNullOrWhiteSpace(mezo))
                {
                    aktnyomt.nyomtip_friss = Convert.ToDateTime(mezo);
                }
                else
                {
                    aktnyomt.nyomtip_friss = null;
                }
                aktnyomt.kapcs_azon = strproc.kikap(5, Sor);
                mezo = strproc.kikap(6, Sor);
                if (!string.IsNullOrWhiteSpace(mezo))
                {
                    // An empty field 6 is stored as 0. Kijeloltkiir writes 1 or 0 here from the
                    // record's Szulo flag.
                    aktnyomt.szulo = Int16.Parse(mezo);
                }
                else
                {
                    aktnyomt.szulo = 0;
                }
                mezo = strproc.kikap(7, Sor);
                if (!string.IsNullOrWhiteSpace(mezo))
                {
                    aktnyomt.nyomt_fajta = Int16.Parse(mezo);
                }
                else
                {
                    aktnyomt.nyomt_fajta = 0;
                }
                mezo = strproc.kikap(8, Sor);
                if (!string.IsNullOrWhiteSpace(mezo))
                {
                    // An empty ANYK name falls back to the form's own id.
                    aktnyomt.nyomt_anyknev = mezo;
                }
                else
                {
                    aktnyomt.nyomt_anyknev = NyomtipAzon;
                }
                // Field 9 is only read from files marked by Kijeloltkiir's ^program line. Other
                // files are taken not to have it.
                if (netes)
                {
                    mezo = strproc.kikap(9, Sor);
                    if (!string.IsNullOrWhiteSpace(mezo))
                    {
                        aktnyomt.nyomtip_inf = mezo;
                    }
                    else
                    {
                        aktnyomt.nyomtip_inf = string.Empty;
                    }
                }
                string mess=string.Empty;
                if (dbc.ApehNyomtExist(NyEv, NyomtipAzon, ref mess))
                {
                    // When the file has no info field, an existing form keeps its stored
                    // nyomtip_inf. It is read through dbclient, not through the transaction's
                    // provider.
                    if (!netes)
                    {
                        ApehNyomt AktNyomt = dbclient.GetApehNyomt(NyEv, NyomtipAzon);
                        aktnyomt.nyomtip_inf = AktNyomt.nyomtip_inf;
                    }
                    // Code 1 is used when the form exists and 0 when it doesn't, the same codes as
                    // for formulas below.
                    ok = dbc.ApehNyomtMuv(aktnyomt, 1, ref errormess);
                }
                else
                {
                    ok = dbc.ApehNyomtMuv(aktnyomt, 0, ref errormess);
                }


            }
            // The NYO field layout follows Kijeloltkiir: 0 id, 1 code, 2 tax id, 3 data type, 4
            // max length, 5 page, 6 row, 7 column, 8 to 16 the sorparam values, 19 condition, 20
            // eazon. Fields 17 and 18 are not read, and the export writes 0 there.
            if (TablaNev.AllTrim() == "NYO")
            {
                // Nyomtatvány képletek

                ApehNyomtKeplet akt = new ApehNyomtKeplet();
                apehnyomtsorparamtipus aktsorparam = new apehnyomtsorparamtipus();
                akt.ev = (Int16)NyEv;
                akt.nyomtip_azon = strproc.kikap(0, Sor);
                akt.kod = strproc.kikap(1, Sor);
                akt.adoazon = strproc.kikap(2, Sor);
                akt.adattip = strproc.kikap(3, Sor);
                // Fields 4, 6, 7, 8, 10 and 11 are parsed without an empty check. A blank or
                // non-numeric value throws and stops this form's import.
                akt.maxhossz = Int16.Parse(strproc.kikap(4, Sor));
                akt.lap = strproc.kikap(5, Sor);
                akt.sor = Int16.Parse(strproc.kikap(6, Sor));
                akt.oszlop = Int16.Parse(strproc.kikap(7, Sor));
                // An empty field 20 is stored as an empty string, not as null.
                mezo = strproc.kikap(20, Sor);

                if (!string.IsNullOrWhiteSpace(mezo))
                {
                    akt.eazon = mezo;
                }
                else
                {
                    akt.eazon = string.Empty;
                }
                aktsorparam.DinamikusOldal = Int16.Parse(strproc.kikap(8, Sor));
                aktsorparam.Keplet = strproc.kikap(9, Sor);
                aktsorparam.Hasznalt = Int16.Parse((strproc.kikap(10, Sor)));
                aktsorparam.Ezerre = Int16.Parse(strproc.kikap(11, Sor));
                aktsorparam.IntervallKezd = strproc.kikap(12, Sor);
                aktsorparam.IntervallVeg = strproc.kikap(13, Sor);

                // Fields 14, 15 and 16 are optional, and a blank value means 0.
                mezo = strproc.kikap(14, Sor);
                if (!string.IsNullOrWhiteSpace(mezo))
                {
                    aktsorparam.KellNulla = Int16.Parse(mezo);
                }
                else
                {
                    aktsorparam.KellNulla = 0;
                }
                mezo = strproc.kikap(15, Sor);
                if (!string.IsNullOrWhiteSpace(mezo))
                {
                    aktsorparam.DinamikusIsm = Int16.Parse(mezo);
                }
                else
                {
                    aktsorparam.DinamikusIsm = 0;
                }
                mezo = strproc.kikap(16, Sor);
                if (!string.IsNullOrWhiteSpace(mezo))
                {
                    aktsorparam.IntervallEv = Int16.Parse(mezo);
                }
                else
                {
                    aktsorparam.IntervallEv = 0;
                }
      
                mezo = strproc.kikap(19, Sor);
                if (!string.IsNullOrWhiteSpace(mezo))
                {
                    aktsorparam.Feltetel = mezo;
                }
                else
                {
                    aktsorparam.Feltetel = string.Empty;
                }
                // The line values are packed into the single sorparam value by ApehnyomtparXmlbe.
                // The export and the CSV import unpack it with ApehnyomtparXmlbol.
                akt.sorparam = dbc.ApehnyomtparXmlbe(aktsorparam);
                // A formula is identified by year, form id and code. An existing one is updated
                // with code 1, a new one inserted with code 0.
                if (dbc.ApehNyomtKepletExists(NyEv, NyomtipAzon, akt.kod))
                {

                    ok = dbc.ApehNyomtKepletMuv(akt, 1, ref errormess);
                }
                else
                {
                    ok = dbc.ApehNyomtKepletMuv(akt, 0, ref errormess);
                }


            }
            return ok;
        }

        /// <summary>
        /// Imports forms and their formulas from a comma-separated file with a header row.
        /// Consecutive rows with the same value in column 0 belong to one form, and the user is
        /// asked for its form id each time that value changes. The whole file runs in one
        /// transaction, and betoltve works as a stop flag that ends the loop and rolls everything
        /// back.
        /// </summary>
        private void ApehCSVBetolt()
        {

            // Open document 
            
               Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "CSV|*.csv";
                bool betoltve = false;
                if (openFileDialog.ShowDialog() == true)
                {
                    // Open document   
                    string fileName = openFileDialog.FileName;
                    if (File.Exists(fileName))
                    {
                        string errormess = string.Empty;
                        // Parse errors are reported through errormess, and in that case nothing is
                        // written to the database.
                        List<string[]> CSV = strproc.parseCSV(fileName, ',', ref errormess);
                        string act = string.Empty;
                        string regi = string.Empty;
                        List<string> aktkod = new List<string>();
                        List<string> regikod = new List<string>();
                        bool elsosor = true;
                        if (string.IsNullOrWhiteSpace(errormess))
                        {
                            // One provider, connection and transaction for the whole file, so any
                            // failure or cancel undoes all of it.
                            berdataprovider dbc = new berdataprovider();
                            dbc.kkdc.Connection.Open();
                            DbTransaction transaction = dbc.kkdc.Connection.BeginTransaction();
                            try
                            {
                                string act2 = string.Empty;
                                string act3 = string.Empty;
                                ApehNyomt akttorzs = new ApehNyomt();
                                int i = 0;
                                foreach (string[] sor in CSV)
                                {
                                    // Row 0 is the header and is skipped.
                                    if (i > 0)
                                    {
                                        act = sor[0];
                                        // A new group starts whenever column 0 differs from the
                                        // previous row. Rows of one form must therefore be
                                        // adjacent, because a value that comes back later starts a
                                        // new group and asks for the id again.
                                        if (act != act2)
                                        {
                                            if (act2 == string.Empty)
                                            {
                                                elsosor = true;
                                                regi = act;
                                            }
                                            else
                                            {
                                                elsosor = false;
                                                regi = act;
                                            }
                                            act2 = act;
                                            act3 = act2;
                                            // The column 0 value is offered as the default id. If
                                            // the user cancels, betoltve turns true and the import
                                            // stops and is rolled back.
                                            betoltve = !InfNyomtAzonBeker(ref act3);
                                            // Operation code for the form record: 0 inserts it,
                                            // and it becomes 1 when a form with this id already
                                            // exists.
                                            Int16 töltötte = 0;
                                            if (!betoltve)
                                            {
                                                akttorzs = new ApehNyomt();
                                                akttorzs.ev = this.m_Ev;
                                                akttorzs.nyomt_anyknev = act2;
                                                akttorzs.nyomtip_azon = act3;
                                                akttorzs.nyomt_fajta = m_Fajta;
                                                akttorzs.megnev = string.Empty;
                                                akttorzs.tablazat = 0;
                                                akttorzs.kapcs_azon = string.Empty;
                                                akttorzs.szulo = 0;
                                                akttorzs.nyomt_fajta = 0;

                                                string ab = string.Empty;
                                                // ab receives the output of ApehNyomtExist and is
                                                // then compared with the ANYK name taken from the
                                                // CSV.
                                                if(dbc.ApehNyomtExist(this.m_Ev, akttorzs.nyomtip_azon,ref ab))
                                                {
                                                    töltötte = 1;
                                                  
                                                        // Cancel on the overwrite question stops and rolls
                                                        // back the whole file, not only this form.
                                                        betoltve = MessageBox.Show("Már létező nyomtatvány. Felülírja?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel;
                                               
                                                    if (!betoltve)
                                                    {                                                        
                                                         // A second confirmation is asked when the existing
                                                         // form was stored under a different ANYK name.
                                                         if (ab != akttorzs.nyomt_anyknev) betoltve = MessageBox.Show("A megadott néven más ANYK azonosítójú nyomtatvány szerepel. Felülírja?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel;
                                                        if (!betoltve)
                                                        {
                                                            // When overwriting, the stored record is loaded and
                                                            // only its ANYK name is changed, so its name, table
                                                            // and other fields are kept. A new form gets the
                                                            // empty values set above.
                                                            akttorzs = dbc.GetApehNyomt(this.m_Ev, act3);
                                                            akttorzs.nyomt_anyknev = act2;
                                                        }
                                                    }

                                                }
                                                if (!betoltve)
                                                {
                                                    // A failed insert or update shows the error and sets
                                                    // the stop flag.
                                                    betoltve = !dbc.ApehNyomtMuv(akttorzs, töltötte,ref errormess);
                                                    if (betoltve)
                                                    {
                                                        MessageBox.Show("Hiba történt CSV fájl betöltése közben!" + Environment.NewLine + errormess, "Hiba",
                                                              MessageBoxButton.OK, MessageBoxImage.Hand);
                                                    }
                                                }
                                           
                                            }

                                        }
                                        // Every data row, including the first row of a group,
                                        // becomes one formula of the form id held in act3.
                                        ApehNyomtKeplet aktkeplet = new ApehNyomtKeplet();
                                        apehnyomtsorparamtipus sorparams = new apehnyomtsorparamtipus();
                                        aktkeplet.ev = this.m_Ev;
                                        aktkeplet.nyomtip_azon = act3;
                                        aktkeplet.kod = sor[1];
                                        if (elsosor)
                                        {
                                            aktkod.Add(aktkeplet.kod);
                                        }
                                        else
                                        {
                                            regikod.Add(aktkeplet.kod);
                                        }
                                        aktkeplet.adoazon = sor[2];
                                        aktkeplet.adattip = sor[3];
                                        // Columns 4, 6 and 7 must be numbers. A conversion error
                                        // is caught below, which rolls back the whole file.
                                        aktkeplet.maxhossz = Convert.ToInt16(sor[4]);
                                        aktkeplet.lap = sor[5];
                                        aktkeplet.sor = Convert.ToInt16(sor[6]);
                                        aktkeplet.oszlop = Convert.ToInt16(sor[7]);
                                        aktkeplet.eazon = sor[9];
                                        // Only the exact value "T" sets the dynamic-page flag.
                                        if (sor[8] == "T")
                                            sorparams.DinamikusOldal = 1;
                                        else
                                            sorparams.DinamikusOldal = 0;
                                        Int16 megtöltve = 0;
                                        // If the formula already exists it is updated with code 1
                                        // and keeps its stored formula settings. The CSV only
                                        // supplies layout fields and the dynamic-page flag, while
                                        // a new formula gets the default settings.
                                        ApehNyomtKeplet regikeplet=dbc.GetApehNyomtKeplet(this.m_Ev, act3, aktkeplet.kod);
                                        if (regikeplet !=null)
                                        {
                                            megtöltve = 1;
                                          apehnyomtsorparamtipus regiparam =  dbc.ApehnyomtparXmlbol(regikeplet.sorparam);
                                            sorparams.Ezerre = regiparam.Ezerre;
                                            sorparams.KellNulla = regiparam.KellNulla;
                                            sorparams.Keplet = regiparam.Keplet;
                                            sorparams.IntervallEv = regiparam.IntervallEv;
                                            sorparams.IntervallKezd = regiparam.IntervallKezd;
                                            sorparams.IntervallVeg = regiparam.IntervallVeg;
                                            sorparams.Feltetel = regiparam.Feltetel ;
                                            sorparams.DinamikusIsm = regiparam.DinamikusIsm;
                                            sorparams.Hasznalt = regiparam.Hasznalt;
                                        }
                                        aktkeplet.sorparam = dbc.ApehnyomtparXmlbe(sorparams);

                                        // A failed formula write shows the error and stops the
                                        // import.
                                        if (!dbc.ApehNyomtKepletMuv(aktkeplet, megtöltve, ref errormess))
                                        {
                                            MessageBox.Show("Hiba történt CSV fájl betöltése közben!" + Environment.NewLine + errormess, "Hiba",
                                                  MessageBoxButton.OK, MessageBoxImage.Hand);
                                            betoltve = true;
                                        }
                                    }
                                    // Checked after every row, so a cancel or failure leaves the
                                    // loop before the next row is touched.
                                    if (betoltve) { break; }
                                    i++;
                                }                                
                                // Commit only when the loop ran to the end without a stop.
                                if(!betoltve)
                                    transaction.Commit(); else transaction.Rollback();
                            }
                            catch (Exception ex)
                            {
                                // Any exception, such as a short row or a bad number, rolls back
                                // all rows of the file.
                                if (transaction != null) transaction.Rollback();
                                MessageBox.Show("Hiba történt CSV fájl betöltése közben!" + Environment.NewLine + ex.Message, "Hiba",
                                    MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            finally
                            {
                                if (dbc.kkdc.Connection.State == System.Data.ConnectionState.Open) dbc.kkdc.Connection.Close();
                                dbc.Dispose();
                            }
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt CSV fájl betöltése közben!" +Environment.NewLine + errormess, "Hiba",
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                        }

                    }
            }
        }

        /// <summary>
        /// Asks for a form id, with infazon as the default. It returns false if the dialog is
        /// cancelled or closed without a result, and in that case infazon is left unchanged.
        /// </summary>
        private bool InfNyomtAzonBeker(ref string infazon)
        {
            bool ok = true;

            InfoNyomtAzonPopup psw = new InfoNyomtAzonPopup();
            psw.Owner = Window.GetWindow(this);
            psw.WindowTitle = "Nyomtatvány azonosító";

            psw.InfNyomtAzon = infazon;
            Nullable<bool> res = psw.ShowDialog();
            if (res == false || !res.HasValue)
            {
                ok = false;
            }
            else
            {
                // The edited id is written back through the ref parameter only when the dialog was
                // confirmed.
                infazon = psw.InfNyomtAzon;
            }
            return ok;
        }
        #endregion IMPORT


        #region EXPORT

        /// <summary>
        /// The popup only chooses the format. The export itself runs in ApehExportPopup_Closed.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            ApehExportPopup adatbekerpop = new ApehExportPopup();
            adatbekerpop.Owner = Window.GetWindow(this);
            adatbekerpop.WindowTitle = "Export forátum kiválasztása";
            adatbekerpop.Closed += new EventHandler(ApehExportPopup_Closed);
            adatbekerpop.ShowDialog();
        }

        private void ApehExportPopup_Closed(object sender, EventArgs e)
        {
            ApehExportPopup ApehExportPopup = sender as ApehExportPopup;
            if (ApehExportPopup != null)
            {
                ApehExportPopup.Closed -= ApehExportPopup_Closed;
                if (ApehExportPopup.DialogResult.HasValue && ApehExportPopup.DialogResult.Value)
                {
                    string errormess = string.Empty;
                    bool file = true;
                    string fileName = string.Empty;
                    // Working folder used for the ZIP variant, where the parameter file is written
                    // before it is packed.
                    string tempmappa = mproc.ParameterezoTemplatePath();
                    // Every "9999" in the configured file name is replaced with the year, so for
                    // m_Ev 2023 a name holding 9999 ends up holding 2023.
                    string csvfile = prgvar.BerANYKParamNev.Replace("9999",m_Ev.ToString() );
                    string zipfile = string.Empty;
                    // ANYK writes the parameter file straight to the place the user picks.
                    // Cancelling the dialog aborts the export.
                    if (ApehExportPopup.ANYK)
                    {
                        Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                        saveFileDialog.FileName = csvfile;
                        saveFileDialog.Filter = "Infotéka Apeh Nyomtatvány paraméter (*.any)|*.any";

                        // Process open file dialog box results  
                        if (saveFileDialog.ShowDialog() == true)
                        {
                            fileName = saveFileDialog.FileName;
                        }
                        else
                        {
                            file = false;
                        }
                    }

                    else if (ApehExportPopup.ZIP)
                    {
                        // For ZIP the parameter file goes into the working folder. The path is
                        // joined by plain concatenation, so the folder path must end with a
                        // separator.
                        fileName = tempmappa + csvfile;
                        Microsoft.Win32.FileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                        // Default zip name built from the current time. "hh" is the 12-hour clock,
                        // so 14:05 ends the name with 02-05.
                        saveFileDialog.FileName = "bernetanykpar" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm") + ".zip";
                        saveFileDialog.DefaultExt = ".zip";
                        saveFileDialog.Filter = "zip fájlok (.zip)|*.zip";
                        // For a folder path ending in a separator, GetDirectoryName returns that
                        // folder without the trailing separator.
                        saveFileDialog.InitialDirectory = Path.GetDirectoryName(tempmappa);
                        if (saveFileDialog.ShowDialog() == true)
                        {
                            zipfile = saveFileDialog.FileName;
                        }
                        else
                        {
                            file = false;
                        }
                    }
                    if (file)
                    {
                        // Kiválasztó ablak
                        ObservableCollection<EditableApehNyomtRecord> Kiirandok = new ObservableCollection<EditableApehNyomtRecord>();
                        // All forms of the year are offered, whatever kind is selected in the
                        // grid.
                        List<ApehNyomt> NyTorzsAlList = dbclient.GetAllApehNyomtForEvExport(m_Ev);

                        foreach (ApehNyomt nytorzs in NyTorzsAlList)
                        {
                            EditableApehNyomtRecord aktapehnyomt = new EditableApehNyomtRecord(dbclient, nytorzs);
                            // Every form starts selected, and the user can untick forms in the
                            // popup.
                            aktapehnyomt.NyomtKijelolt = true;
                            Kiirandok.Add(aktapehnyomt);

                        }

                        if (Kiirandok.Count > 0)
                        {
                            ApehImportSelectPopup protlistselect = new ApehImportSelectPopup(Kiirandok);

                            protlistselect.WindowTitle = "Anyk nyomtatványok exportálása";
                            protlistselect.Szoveg1 = "A következő nyomtatványokat exportálom";
                            protlistselect.Szoveg2 = string.Empty;
                            protlistselect.GombSzoveg = "Export";

                            if (protlistselect.ShowDialog() == true)
                            {

                                // Counted after the dialog, so it is the total shown in the
                                // progress text.
                                int kiirandodb = Kiirandok.Where(any => any.NyomtKijelolt).Count();
                                if (kiirandodb > 0)
                                {
                                    // The file is written first. The zip is only made after a
                                    // successful write, from that written file.
                                    if (!Kijeloltkiir(m_Ev, Kiirandok, fileName, kiirandodb, ref errormess))
                                    {
                                        MessageBox.Show(errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    }
                                    else
                                    {
                                        if (ApehExportPopup.ZIP)
                                        {

                                            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                                            {
                                                // The archive is protected with the password from
                                                // prgvar.ZipPass, and the parameter file is added
                                                // from the working folder.
                                                zip.Password = prgvar.ZipPass;
                                                ZipEntry zipentry = zip.AddFile(fileName, ".");
                                                zip.Save(zipfile);
                                            }


                                        }
                                        MessageBox.Show("A paraméter állomány létrehozása sikeresen megtörtént.", "Információ",
                                          MessageBoxButton.OK, MessageBoxImage.Information);
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Nincsenek kiírható nyomtatványok.", "Információ",MessageBoxButton.OK, MessageBoxImage.Information);
                        }

                    }
                }

            }
        }

        /// <summary>
        /// Writes the selected forms in the format that ParamNyomtBeolvas and MezoUpdate read. A
        /// header comes first, then one NYT line per selected form, then one NYO line per formula
        /// of each selected form. The work runs in a progress dialog, and a failure there is
        /// returned through ok and errormess.
        /// </summary>
        private bool Kijeloltkiir(int NyEv, ObservableCollection<EditableApehNyomtRecord> Kiirandok, string FileNev,
            int KiirandoDb, ref string errormess)
        {
          
            errormess = string.Empty;
            bool ok = true;
            // The wait cursor stays until the progress dialog has returned.
            Mouse.OverrideCursor = Cursors.Wait;
            int ii = 1;
            // This covers all listed forms, not just the selected ones. Forms with no date are
            // left out when the latest date is taken.
            DateTime? VerzioDat = Kiirandok.Select(ny => ny.NyomtipFriss).Max();
            ProgressDialog.ProgressDialogResult pd = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Apeh nyomtatvány paraméterek kiírása...", (bw) =>
            {

                // Kiíró fájl létrehozása
                using (StreamWriter writetext = new StreamWriter(FileNev, false, Encoding.GetEncoding(1250)))
                {

                    // Each marker is padded to 10 characters, because the import cuts the marker
                    // at that width and reads the value from index 10.
                    writetext.WriteLine("^name     APEH nyomtatványok");
                    writetext.WriteLine("^ev       " + NyEv.ToString());
                    writetext.WriteLine("^program  BER.NET");
                    // The version date is written as yyyy.MM.dd, or left empty when no listed form
                    // has a date.
                    writetext.WriteLine("^ver      " + (VerzioDat.HasValue ? VerzioDat.Value.ToString("yyyy.MM.dd") : string.Empty));
                    writetext.WriteLine(";Apeh nyomtatvány típus");
                    // The section name follows the 10-character "^tablename" directly. The import
                    // reads those three characters as the section.
                    writetext.WriteLine("^tablenameNYT");

                    string kiirasor;
                    foreach (EditableApehNyomtRecord aktnyomtatvany in Kiirandok)
                    {

                        if (aktnyomtatvany.NyomtKijelolt)
                        {
                            // ii counts only selected forms, so the label runs from 1 up to
                            // KiirandoDb.
                            ProgressDialog.ProgressDialog.Report(bw, ii.ToString() + "/" + KiirandoDb.ToString() + "  " + aktnyomtatvany.NyomtipAzon);

                            {
                                kiirasor = string.Empty;
                                kiirasor += "^fields   ";
                                kiirasor += aktnyomtatvany.NyomtipAzon.Trim() + "|";
                                kiirasor += aktnyomtatvany.NyomtMegnev.Trim() + "|";
                                // Field 2 is always 0. The import skips this position.
                                kiirasor += "0" + "|";
                                kiirasor += aktnyomtatvany.Tablazat.ToString().Trim() + "|";
                                if (aktnyomtatvany.NyomtipFriss.HasValue)
                                {
                                    // The same yyyy.MM.dd format that the import parses back with
                                    // Convert.ToDateTime.
                                    kiirasor += aktnyomtatvany.NyomtipFriss.Value.ToString("yyyy.MM.dd") + "|";
                                }
                                else
                                {
                                    kiirasor += "|";
                                }
                                kiirasor += aktnyomtatvany.KapcsAzon + "|";
                                // The Szulo flag is written as 1 or 0, which MezoUpdate parses as
                                // the numeric szulo.
                                kiirasor += (aktnyomtatvany.Szulo == true ? "1" : "0") + "|";
                                kiirasor += aktnyomtatvany.NyomtFajta.ToString().Trim() + "|";
                                kiirasor += aktnyomtatvany.NyomtAnykNev.Trim() + "|";
                                // Field 9 is written for every form, because the ^program header
                                // makes the import expect it.
                                if (aktnyomtatvany.NyomtInf != null)
                                {
                                    kiirasor += aktnyomtatvany.NyomtInf.AllTrim() + "|";
                                }
                                else
                                {
                                    kiirasor += "|";
                                }
                                if (aktnyomtatvany.EgyebPar != null)
                                {
                                    // Line breaks are removed because the import reads one record
                                    // per line. This field 10 is not read by MezoUpdate.
                                    kiirasor += aktnyomtatvany.EgyebPar.Replace(Environment.NewLine, "") + "|";
                                }
                                else
                                {
                                    kiirasor += "|";
                                }
                                writetext.WriteLine(kiirasor);
                                ii++;
                            }
                        }
                    }

                    // Apeh nyomtatvány képletek


                    writetext.WriteLine(";Apeh nyomtatvány ");
                    // The formula section follows the form section. This order lets the import
                    // create the form before its formulas.
                    writetext.WriteLine("^tablenameNYO");
                    // The counter is reset so that the progress text counts the selected forms
                    // again for this second pass.
                    ii = 1;
                    foreach (EditableApehNyomtRecord aktnyomtatvany in Kiirandok)
                    {

                        if (aktnyomtatvany.NyomtKijelolt)
                        {
                            ProgressDialog.ProgressDialog.Report(bw, ii.ToString() + "/" + KiirandoDb.ToString() + "  " + aktnyomtatvany.NyomtipAzon);
                            string kiirasor2 = string.Empty;
                            // The formulas are read through dbclient using the record's own year,
                            // one query per selected form.
                            List<ApehNyomtKeplet> kepletlist = dbclient.GetAllApehNyomtKeplet(aktnyomtatvany.Ev, aktnyomtatvany.NyomtipAzon);
                            foreach(ApehNyomtKeplet keplet in kepletlist)
                            {
                                // The stored sorparam is unpacked so that its values can be
                                // written as fields 8 to 16 and 19.
                                apehnyomtsorparamtipus param = dbclient.ApehnyomtparXmlbol(keplet.sorparam);
                                kiirasor2 = string.Empty;
                                kiirasor2 += "^fields   ";
                                kiirasor2 += keplet.nyomtip_azon.Trim() + "|";
                                kiirasor2 += keplet.kod.Trim()+ "|";
                                kiirasor2 += keplet.adoazon.Trim() + "|";
                                kiirasor2 += keplet.adattip.Trim() + "|";
                                kiirasor2 += keplet.maxhossz.ToString().Trim() + "|";
                                kiirasor2 += keplet.lap.Trim()  + "|";
                                kiirasor2 += keplet.sor.ToString().Trim() + "|";
                                kiirasor2 += keplet.oszlop.ToString().Trim() + "|";
                                kiirasor2 += param.DinamikusOldal.ToString().Trim() + "|";
                                kiirasor2 += param.Keplet.Trim() + "|";
                                kiirasor2 += param.Hasznalt.ToString().Trim() + "|";
                                kiirasor2 += param.Ezerre.ToString().Trim() + "|";
                                kiirasor2 += param.IntervallKezd.Trim() + "|";
                                kiirasor2 += param.IntervallVeg.Trim() + "|";
                                kiirasor2 += param.KellNulla.ToString().Trim() + "|";
                                kiirasor2 += param.DinamikusIsm.ToString().Trim() + "|";
                                kiirasor2 += param.IntervallEv.ToString().Trim() + "|";
                                // Fields 17 and 18 are always written as 0. MezoUpdate does not
                                // read them.
                                kiirasor2 += "0" + "|";
                                kiirasor2 += "0" + "|";
                                kiirasor2 += param.Feltetel.Trim() + "|";
                                kiirasor2 += keplet.eazon.Trim() + "|";
                                writetext.WriteLine(kiirasor2);
                            }
                            ii++;
                        }
                    }


                }
            }, ProgressDialog.ProgressDialogSettings.WithSubLabel);
          
            Mouse.OverrideCursor = null;


            // The outcome of the worker is read only after Execute has returned.
            if (pd.OperationFailed)
            {
                ok = false;
                errormess = pd.Error.Message;
            }

            // A failure while writing the file sets ok to false and puts its message in errormess.
            return ok;
        }

        


        #endregion EXPORT
        #region Paraméter ablak
        /// <summary>
        /// Opens the parameter window for the current form, or brings an existing one to the front.
        /// </summary>
        private void ParameterButton_Click(object sender, RoutedEventArgs e)
        {
            // If a window with this name is already open, Vanilyenablak activates it and no second
            // one is created.
            if (!Vanilyenablak("ApehNyomtParameterWindow"))
            {
                // Without a current item, for example with an empty list, nothing opens.
                if (m_ApehNyomtsView.CurrentItem != null)
                {
                    EditableApehNyomtRecord nytipus = (EditableApehNyomtRecord)m_ApehNyomtsView.CurrentItem;
                    ApehNyomtParamterWindow pp = new ApehNyomtParamterWindow(dbclient,nytipus.Ev,nytipus.NyomtipAzon);
                    pp.WindowTitle = "Anyk nyomtatvány paraméterek módosítása -" + nytipus.NyomtipAzon;
                    // The name is set so that Vanilyenablak can find this window later.
                    pp.Name = "ApehNyomtParameterWindow";
                    pp.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Looks through the open windows of the application for one with the given Name. It
        /// activates the first match and returns true, or returns false if there is none.
        /// </summary>
        private bool Vanilyenablak(string name)
        {
            foreach (Window item in Application.Current.Windows)
            {
                if (item.Name == name)
                {
                    item.Activate();
                    return true;
                }
            }
            return false;
        }

        #endregion Paraméter ablak

    }
}
