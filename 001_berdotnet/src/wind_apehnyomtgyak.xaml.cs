/*
 * Shows a WPF list of records for one year and one form kind, lets the user edit one record and
 * write it back through dbclient. The constructor starts at the current period's year and kind 0,
 * then brings the ANYK parameters for that year up to date: in demo mode from a template,
 * otherwise by a server download unless the client is Minovels. LoadDataToGrid is the single path
 * that fills the grid: it rebuilds the shared collection, sorts its view by Sorrend and picks the
 * current row. Modosit, Tarol and Megsem open, commit and cancel the edit of the view's current
 * record, and the search box jumps to the first row whose field starts with the typed text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_apehnyomtgyak : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the property setters so that bindings on this control, whose DataContext is
        /// the control itself, read the new values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Form kind code, 0 or 1 as in m_NyomtatvanyFajtak; LoadDataToGrid passes it with the year
        /// to GetAllApehNyomtGyak.
        /// </summary>
        private short m_Fajta;
        private short m_Ev;
        /// <summary>
        /// Created once in the constructor and only cleared and refilled afterwards, so the same
        /// instance always backs the view.
        /// </summary>
        private ObservableCollection<EditableApehNyomtGyakRecord> m_ApehNyomtGyaks;
        /// <summary>
        /// Code 0, 1 or 2 that picks both the sort property in SetOrder and the field searched in
        /// KeresTextBox_TextChanged, matching the Kod values of m_Sorrendek.
        /// </summary>
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        /// <summary>
        /// Static, so every instance shares these two option lists; the Kod values are what Fajta
        /// and Sorrend hold.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_NyomtatvanyFajtak = new ObservableCollection<KodTablaClass> { new KodTablaClass { Kod = (short)0, Nev = "NAV nyomtatványok" }, new KodTablaClass { Kod = (short)1, Nev = "NEAK nyomtatványok" } };
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass> { new KodTablaClass { Kod = (short)0, Nev = "Azonosító" }, new KodTablaClass { Kod = (short)1, Nev = "Megnevezés" }, new KodTablaClass { Kod = (short)2, Nev = "ANYK azonosító" } };
    
        /// <summary>
        /// Default view over m_ApehNyomtGyaks; it stays null until the first LoadDataToGrid, and
        /// its CurrentItem is the selected record.
        /// </summary>
        private ICollectionView m_ApehNyomtGyaksView = null;
        /// <summary>
        /// The record that ModositButton_Click, TarolButton_Click and MegsemButton_Click act on.
        /// </summary>
        EditableApehNyomtGyakRecord m_ApehNyomtGyakRecord = null;

        public wind_apehnyomtgyak(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Ev = prgvar.Aktidoszak_id;
            m_Fajta = 0;
            m_ApehNyomtGyaks = new ObservableCollection<EditableApehNyomtGyakRecord>();
            string hiba = string.Empty;

            if (prgvar.IsDemo)
            {
                // Year 0 skips every parameter refresh here and in the Ev setter.
                if (m_Ev!=0)
                { 
                    string[] nyomtazon = new string[0];
                    sablon sa = dbclient.GetANYKParSablon(m_Ev, ref nyomtazon);
                    if (sa != null)
                    {
                        IdoszakParameter frissitdat = dbclient.GetFrissitDatFromIdoszak(m_Ev);
                        // Parameters are read only when the stored version is older than the
                        // template's and the template's version equals prgvar.DemoParameterDatum;
                        // otherwise nothing is loaded and no message appears.
                        if (frissitdat.ANYKParVerzio < sa.verzio)
                        {
                            if (sa.verzio == prgvar.DemoParameterDatum)
                            {
                                if (!dbclient.AnykParamBeolvas(sa, m_Ev, nyomtazon, ref hiba))
                                {
                                    MessageBox.Show("Hiba történt az anyk paraméterek frissítése közben!" + System.Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                // If the UserClient is not MinovelsUserClient then download ANYK paramfile
                if (!prgvar.IsMinovels)
                {
                    if (m_Ev != 0)
                    {
                        // Outside demo mode, and only when not a Minovels client, the parameter
                        // file for the year is downloaded from the server. A failure shows the
                        // error text and loading continues.
                        if (!dbclient.DownloadANYKParFromServer(m_Ev, ref hiba))
                        {
                            MessageBox.Show(hiba);
                        }

                        // Clears any application-wide cursor override after the download, whether
                        // it succeeded or not.
                        Mouse.OverrideCursor = null;

                    }

                }

            }

            // Passing null makes the first row of the sorted view current.
            LoadDataToGrid(null);


        }



        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held WPF reports the letter in SystemKey rather than Key, so Alt+T is
            // caught here and raises a Click on TarolButton as if it were pressed.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }

        }



        public ICollectionView ApehNyomtGyakRecords
        {
            get { return m_ApehNyomtGyaksView; }
            // No equality check: each assignment, including every one in LoadDataToGrid, also
            // notifies VanApehNyomtGyak and ApehNyomtGyakRecord, which depend on the list.
            set { m_ApehNyomtGyaksView = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtGyakRecords")); PropertyChanged(this, new PropertyChangedEventArgs("VanApehNyomtGyak")); PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtGyakRecord")); } }
        }
        public EditableApehNyomtGyakRecord ApehNyomtGyakRecord
        {
            get { return m_ApehNyomtGyakRecord; }
            set
            {
                // Reference comparison, so assigning the same record raises no notification.
                if (m_ApehNyomtGyakRecord == value) return;
                m_ApehNyomtGyakRecord = value;
                if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("ApehNyomtGyakRecord")); }
            }
        }
        public bool VanApehNyomtGyak
        {
            get
            {
                // False both for a missing collection and for an empty one, for example when the
                // year and kind have no rows.
                if (m_ApehNyomtGyaks == null) return false;
                else
                    return m_ApehNyomtGyaks.Count > 0;
            }
        }

        public short Ev
        {
            get { return m_Ev; }
            set {
                // Setting the same year returns early, so no download and no notification happen;
                // the setter itself does not reload the grid.
                if (m_Ev == value) return;
                m_Ev = value;
                // If the UserClient is not MinovelsUserClient then download ANYK paramfile
                if (!prgvar.IsMinovels)
                {
                    if (m_Ev != 0)
                    {
                        string hiba = string.Empty;
                        if (!dbclient.DownloadANYKParFromServer(m_Ev, ref hiba))
                        {
                            MessageBox.Show(hiba);
                        }

                        Mouse.OverrideCursor = null;
                    }

                }
                if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("Ev")); }
            }
        }

        public System.Collections.Generic.List<idoszakwidthparams> Idoszakok
        {
            get { return prgvar.idoszakok; }

        }

        public short Fajta
        {
            get { return m_Fajta; }
            // Always notifies, even when the value is unchanged; the grid is reloaded by
            // fajtaCombo_SelectionChanged, not here.
            set { m_Fajta = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("Fajta")); } }
        }
        public ObservableCollection<KodTablaClass> NyomtatvanyFajtak
        {
            get
            {
                return m_NyomtatvanyFajtak;
            }
        }

        public short Sorrend
        {
            get { return m_Sorrend; }
            // KeresSzoveg is notified too because the search hint depends on the sort code;
            // re-sorting is left to sorrendCombo_SelectionChanged.
            set { m_Sorrend = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("Sorrend")); PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg")); } }
        }
        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }

        public string Keresett
        {
            get { return m_Keresett; }
            set { m_Keresett = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("Keresett")); } }
        }
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0: return "Keresés az azonosítóra";
                    case 1: return "Keresés a megnevezésre";
                    case 2: return "Keresés az ANYK azonosítóra";
                        
                    // Codes outside 0 to 2 give an empty hint.
                    default: return "";
                }
            }
        }


        private void ApehNyomtGyakDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ApehNyomtGyakRecords != null)
            {
                // Keeps ApehNyomtGyakRecord in step with the view's current item whenever the grid
                // selection moves.
                ApehNyomtGyakRecord = (EditableApehNyomtGyakRecord)ApehNyomtGyakRecords.CurrentItem;
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (ApehNyomtGyakRecords.CurrentItem != null)
            {
                ApehNyomtGyakRecord = (EditableApehNyomtGyakRecord)ApehNyomtGyakRecords.CurrentItem;
                // BeginEdit here is closed later by EndEdit in TarolButton_Click or by CancelEdit
                // in MegsemButton_Click.
                ApehNyomtGyakRecord.InEditMode = true; ApehNyomtGyakRecord.BeginEdit();
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hiba = string.Empty;
            bool v = true;
            // The existence check decides the operation code passed to ApehNyomtGyakMuv: 1 when a
            // row with this form id already exists for the year, 0 when it does not.
            bool letezik = dbclient.ApehNyomtGyakExists(m_Ev, m_ApehNyomtGyakRecord.NyomtTipAzon);
            ApehNyomtGyak rk = new ApehNyomtGyak { ev = m_ApehNyomtGyakRecord.Ev, nyomtip_azon = m_ApehNyomtGyakRecord.NyomtTipAzon, nyomtip_nb = m_ApehNyomtGyakRecord.NyomtGyak };
            v = dbclient.ApehNyomtGyakMuv(rk, letezik ? (short)1 : (short)0, ref hiba);
            if (!v)
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                // Only after a successful store does the record leave edit mode and commit; the
                // grid is then reloaded from the database with the same form id kept selected.
                m_ApehNyomtGyakRecord.InEditMode = false; m_ApehNyomtGyakRecord.EndEdit();
                LoadDataToGrid(m_ApehNyomtGyakRecord);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {

            // Leaves edit mode and reverts the record to the values it had at BeginEdit.
            m_ApehNyomtGyakRecord.InEditMode = false; m_ApehNyomtGyakRecord.CancelEdit();
            
        }

        private void LoadDataToGrid(EditableApehNyomtGyakRecord aktrec)
        {
            // Rebuilds every record from the database, so earlier objects are dropped and any
            // unstored edit is lost.
            m_ApehNyomtGyaks.Clear();

            List<ApehNyomtGyakAdat> list = dbclient.GetAllApehNyomtGyak(m_Ev, m_Fajta);
            foreach (ApehNyomtGyakAdat nk in list)
            {
                EditableApehNyomtGyakRecord m = new EditableApehNyomtGyakRecord(dbclient, nk);
                m_ApehNyomtGyaks.Add(m);
            }
            // GetDefaultView returns the same view for the same collection, so the earlier sort
            // stays on it until SetOrder replaces it.
            ApehNyomtGyakRecords = CollectionViewSource.GetDefaultView(m_ApehNyomtGyaks);
            SetOrder();

            ApehNyomtGyakRecords.Refresh();

            // Selection is restored by matching NyomtTipAzon because the reloaded rows are new
            // objects; for example, after storing id X the new row with id X becomes current, and
            // if no row has that id, for instance after a kind change, the first row does.
            if (aktrec == null) ApehNyomtGyakRecords.MoveCurrentToFirst();
            else
            {
                bool van = false;
                foreach (EditableApehNyomtGyakRecord k in ApehNyomtGyakRecords)
                {
                    if (k.NyomtTipAzon == aktrec.NyomtTipAzon)
                    {
                        ApehNyomtGyakRecords.MoveCurrentTo(k); van = true;
                        break;
                    }
                }
                if (!van) ApehNyomtGyakRecords.MoveCurrentToFirst();
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableApehNyomtGyakRecord a = null;
            if (m_ApehNyomtGyaksView != null)
            {
                if (m_ApehNyomtGyaksView.CurrentItem != null)
                {
                    a = (EditableApehNyomtGyakRecord)m_ApehNyomtGyaksView.CurrentItem;
                }
            }
            LoadDataToGrid(a);
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string a = (sender as TextBox).Text;
            // Empty text leaves the selection where it is.
            if (a != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (EditableApehNyomtGyakRecord k in ApehNyomtGyakRecords)
                        {
                            // Case-insensitive prefix test; the field is cut to at most the text's
                            // length, so field "A1" against text "A12" compares "A1" with "A12"
                            // and fails, while text "ab" matches "AB2". Because the view is sorted
                            // on the same field, the first hit is the first in sort order.
                            if (k.NyomtTipAzon.Substring(0, Math.Min(a.Length, k.NyomtTipAzon.Length)).ToUpper() == a.ToUpper())
                            {
                                ApehNyomtGyakRecords.MoveCurrentTo(k);
                                ApehNyomtGyakDataGrid.ScrollIntoView(ApehNyomtGyakDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableApehNyomtGyakRecord k in ApehNyomtGyakRecords)
                        {
                            if (k.NyomtMegnev.Substring(0, Math.Min(a.Length, k.NyomtMegnev.Length)).ToUpper() == a.ToUpper())
                            {
                                ApehNyomtGyakRecords.MoveCurrentTo(k);
                                ApehNyomtGyakDataGrid.ScrollIntoView(ApehNyomtGyakDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 2:
                        foreach (EditableApehNyomtGyakRecord k in ApehNyomtGyakRecords)
                        {
                            if (k.NyomtAnykNev.Substring(0, Math.Min(a.Length, k.NyomtAnykNev.Length)).ToUpper() == a.ToUpper())
                            {
                                ApehNyomtGyakRecords.MoveCurrentTo(k);
                                ApehNyomtGyakDataGrid.ScrollIntoView(ApehNyomtGyakDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;

                    default:
                        break;
                }
            }


        }

        private void fajtaCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A kind change reloads with nothing to keep, so the first row becomes current.
            LoadDataToGrid(null);
        }
        /// <summary>
        /// Replaces the view's sort with one ascending sort on the property matching m_Sorrend; an
        /// unknown code leaves the existing sort untouched. It needs the view to exist.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    ApehNyomtGyakRecords.SortDescriptions.Clear();
                    ApehNyomtGyakRecords.SortDescriptions.Add(new SortDescription("NyomtTipAzon", ListSortDirection.Ascending));
                    break;
                case 1:
                    ApehNyomtGyakRecords.SortDescriptions.Clear();
                    ApehNyomtGyakRecords.SortDescriptions.Add(new SortDescription("NyomtMegnev", ListSortDirection.Ascending));
                    break;
                case 2:
                    ApehNyomtGyakRecords.SortDescriptions.Clear();
                    ApehNyomtGyakRecords.SortDescriptions.Add(new SortDescription("NyomtAnykNev", ListSortDirection.Ascending));
                    break;
                default:
                    break;
            }
        }

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A period change reloads the grid for m_Ev with the first row current.
            LoadDataToGrid(null);
        }

        private void HozzarendelButton_Click(object sender, RoutedEventArgs e)
        {
        }

        
    }
}
