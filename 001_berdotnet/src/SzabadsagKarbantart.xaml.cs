/*
 * Shows the employee records returned by dbclient.GetAllDolgAlkWithSzabadsag for one year in a
 * grid sorted by DolgNev, and lets the user mark records and jump to them by typing a name prefix.
 * The constructor stores the data provider, year and flag, then calls LoadDataToGrid, which
 * refills one shared ObservableCollection and rebuilds the sorted default view that the grid binds
 * to through DolgSzabRecords. Tarol_Click writes the Aranyos value of each differing entry of
 * every marked record back through dbclient, then reloads the grid while keeping the same record
 * current.
 */
namespace berdotnet
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for SzabadsagKarbantart.xaml
    /// </summary>
    public partial class SzabadsagKarbantart : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for the bound window title; the setter raises PropertyChanged so the
        /// binding sees changes made after load.
        /// </summary>
        private string m_WindowTitle="";
		public event PropertyChangedEventHandler PropertyChanged;
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
        }
        /// <summary>
        /// Data provider passed in by the caller; every read and write in this window goes through
        /// it.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// One collection instance for the window's lifetime; LoadDataToGrid clears and refills it
        /// rather than replacing it.
        /// </summary>
        ObservableCollection<MarkableDolgSzabadsagRecord> m_DolgSzabadsagok;
        /// <summary>
        /// Sorted default view over m_DolgSzabadsagok; its current item is the record the grid
        /// treats as selected.
        /// </summary>
        private System.ComponentModel.ICollectionView m_DolgSzabView = null;
        public System.ComponentModel.ICollectionView DolgSzabRecords
        {
            get { return m_DolgSzabView; }
            set
            {
                m_DolgSzabView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgSzabRecords"));
                }
            }
        }
        private string m_KeresettDolgozo = string.Empty;
        /// <summary>
        /// Year used for both loading and storing; it arrives as a short, so the later casts back
        /// to short cannot overflow.
        /// </summary>
        private int m_Ev;
        /// <summary>
        /// Passed unchanged to GetAllDolgAlkWithSzabadsag and used nowhere else.
        /// </summary>
        private bool m_ElozoEves = false;
        public SzabadsagKarbantart(berdataprovider DBClient, short Ev, bool ElozoEvrolAthozott = false)
        {
            InitializeComponent();
            // Binding to this window makes WindowTitle, DolgSzabRecords and KeresettDolgozo
            // available to the XAML.
            this.DataContext = this;
            dbclient = DBClient;
            m_Ev = Ev;
            m_ElozoEves = ElozoEvrolAthozott;
            // The collection must exist before LoadDataToGrid, because that method starts by
            // clearing it.
            m_DolgSzabadsagok = new ObservableCollection<MarkableDolgSzabadsagRecord>();
            // A null argument makes the first record in name order current.
            LoadDataToGrid(null);

        }
        /// <summary>
        /// Expects DolgSzabRecords to be set already. Clearing first keeps the sort to a single key
        /// when this runs again on reload.
        /// </summary>
        private void SetOrder()
        {
            DolgSzabRecords.SortDescriptions.Clear();
            DolgSzabRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("DolgNev", System.ComponentModel.ListSortDirection.Ascending));
        }
        private void Tarol_Click(object sender, RoutedEventArgs e)
        {
            var HibaList = new List<string>();
            // The current record is captured before any reload so that LoadDataToGrid can put the
            // cursor back on the same employee. An empty view gives null here, and the reload then
            // moves to the first row.
            MarkableDolgSzabadsagRecord aktir = (MarkableDolgSzabadsagRecord)(DolgSzabRecords.CurrentItem);

            if (MessageBox.Show("Ha elindítja ezt a folyamatot a program minden olyan szabadság sort módosít, ahol a jelenleg rögzített szabadság napok száma eltér a programmal számolt arányosan járó szabadság napok számától. Biztos tárolni szeretné a kijelölt dolgozók éves szabadság adatainak eltérését?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                foreach (MarkableDolgSzabadsagRecord adr in DolgSzabRecords)
                {
                    if (adr.Kijelol)
                    {
                        // Each Szabadsagok entry is checked on its own, so one employee can
                        // produce several writes.
                        foreach (SzabadsagSeged szr in adr.Szabadsagok)
                        {
                            // Only entries whose Rogzitett value differs from Aranyos are written.
                            // For example, Rogzitett 20 and Aranyos 15 writes 15, while 15 and 15
                            // writes nothing.
                            if (szr.Rogzitett != szr.Aranyos)
                            {
                                Szab szarec = new Szab()
                                {
                                    dolg_alk_id = adr.DolgAlkId,
                                    ev = (short)m_Ev,
                                    szabtip_azon = szr.SzabtipKod,
                                    szab_nap = (short)szr.Aranyos

                                };
                                // Whether a row already exists for this employee, year and
                                // SzabtipKod decides the mode passed to SzabMuv: 1 when it exists,
                                // 0 when it does not.
                                bool dolgszabvan = dbclient.DolgSzabExists(adr.DolgAlkId, (short)m_Ev, szr.SzabtipKod);
                                string hiba = string.Empty;
                                // A failed write does not stop the loop. Its message is collected,
                                // so the result can hold one message per failed entry.
                                if (!dbclient.SzabMuv(szarec, dolgszabvan ? (short)1 : (short)0, ref hiba))
                                {
                                    HibaList.Add(hiba);
                                }
                            }
                        }
                    }
                }
                // The error window is opened without blocking, and the grid is reloaded whether or
                // not errors occurred.
                if (HibaList.Count > 0)
                {
                    HibauzWindow newhib = new HibauzWindow();
                    newhib.WindowTitle = "Szabadság tárolás hibák";
                    newhib.Owner = System.Windows.Window.GetWindow(this);
                    newhib.Hibauzenetek = HibaList;
                    newhib.Show();
                }
                else
                {
                    MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                LoadDataToGrid(aktir);
            }
        }
        /// <summary>
        /// Reloads every record from the database and restores the current item. Records are
        /// matched by DolgAlkId rather than by reference, because the reload creates new wrapper
        /// objects.
        /// </summary>
        private void LoadDataToGrid(MarkableDolgSzabadsagRecord aktrec)
        {
            m_DolgSzabadsagok.Clear();
            List<DolgAlkSzabadsag> LevalogatottDolgAlkSzabadsagok = dbclient.GetAllDolgAlkWithSzabadsag((short)m_Ev, m_ElozoEves);
            foreach (DolgAlkSzabadsag levalogatottrec in LevalogatottDolgAlkSzabadsagok) //Letároljuk ezeket
            {
                m_DolgSzabadsagok.Add(new MarkableDolgSzabadsagRecord(levalogatottrec));
            }
            // The default view for the same collection instance is returned again, and assigning
            // it still raises PropertyChanged for DolgSzabRecords.
            DolgSzabRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_DolgSzabadsagok);
            SetOrder();

            DolgSzabRecords.Refresh();
            if (aktrec == null)
                DolgSzabRecords.MoveCurrentToFirst();
            else
            {
                bool rektalalt = false;
                // The loop walks the view in sorted order. If the saved DolgAlkId is no longer
                // returned by the database, the first record becomes current.
                foreach (MarkableDolgSzabadsagRecord rec in DolgSzabRecords)
                {
                    if (rec.DolgAlkId == aktrec.DolgAlkId)
                    {
                        DolgSzabRecords.MoveCurrentTo(rec);
                        rektalalt = true;
                        break;
                    }
                }
                if (!rektalalt)
                    DolgSzabRecords.MoveCurrentToFirst();
            }


        }
        /// <summary>
        /// Marks every record in the view, which holds all loaded records because no filter is set.
        /// </summary>
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableDolgSzabadsagRecord SZrecord in DolgSzabRecords)
            {
                SZrecord.Kijelol = true;
            }
        }
        /// <summary>
        /// Clears the mark on every record in the view.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (MarkableDolgSzabadsagRecord SZrecord in DolgSzabRecords)
            {
                SZrecord.Kijelol = false;
            }
        }
        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        public string KeresettDolgozo
        {
            get { return m_KeresettDolgozo; }
            set
            {
                m_KeresettDolgozo = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo"));
                }
            }
        }
        /// <summary>
        /// Moves to the first record in name order whose DolgNev starts with the typed text,
        /// ignoring case. For example, "kov" matches "Kovács" because "Kov".ToUpper() equals "KOV".
        /// A name shorter than the text is compared whole and cannot match. Empty text leaves the
        /// current record unchanged.
        /// </summary>
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            string kif = textBox.Text;
            if (kif != "")
            {
                foreach (MarkableDolgSzabadsagRecord rec in DolgSzabRecords)
                {
                    if (rec.DolgNev.Substring(0, Math.Min(kif.Length, rec.DolgNev.Length)).ToUpper() == kif.ToUpper())
                    {
                        DolgSzabRecords.MoveCurrentTo(rec);
                        // Scrolls to the grid's SelectedItem rather than to rec, so the jump is
                        // visible only if the grid's selection follows the view's current item.
                        SzabadsagDataGrid.ScrollIntoView(SzabadsagDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

    }
}
