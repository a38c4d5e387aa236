/*
 * Lists employee records returned by dbclient.SzakkepzesiMunkaszerzodesAdatLevalogat in a grid
 * sorted by Nev, and lets the user mark records and write code 1 or code 2 for every marked record
 * in one call. The constructor only prepares the empty collection, and the caller must run
 * LoadDataToGrid before the view exists. Tanulo_Click and Felnott_Click share the same path: they
 * require at least one mark, save the current row, send the marked DolgAlkId values to
 * DolgAlkSzakkepzesiMunkaszerzodesCserel, report any failure, and reload the grid with the saved
 * row made current again.
 */
namespace berdotnet
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    /// <summary>
    /// Interaction logic for TanuloAllitPopup.xaml
    /// </summary>
    public partial class TanuloAllitPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle="";
		public event PropertyChangedEventHandler PropertyChanged;
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set { m_WindowTitle = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle")); }
        }
        /// <summary>
        /// One collection instance that LoadDataToGrid refills. The click handlers read marks from
        /// it directly rather than from the view.
        /// </summary>
        ObservableCollection<EditableDolgalkSzakkepzesiMunkaszerzodesAdat> m_Szakkepzesik;

        public ObservableCollection<EditableDolgalkSzakkepzesiMunkaszerzodesAdat> Szakkepzesik
        {
            get { return m_Szakkepzesik; }
        }
        /// <summary>
        /// Null until LoadDataToGrid runs. Until then SetOrder, the mark buttons and the search
        /// would fail when they touch the view.
        /// </summary>
        private System.ComponentModel.ICollectionView m_SzakkepzesikView = null;
        public System.ComponentModel.ICollectionView SzakkepzesiRecords
        {
            get { return m_SzakkepzesikView; }
            set
            {
                m_SzakkepzesikView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzakkepzesiRecords"));
                }
            }
        }
        private berdataprovider dbclient = null;
        private string m_KeresettDolgozo = string.Empty;
        /// <summary>
        /// Loads nothing; the caller must call LoadDataToGrid after construction.
        /// </summary>
        public TanuloAllitPopup(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Szakkepzesik = new ObservableCollection<EditableDolgalkSzakkepzesiMunkaszerzodesAdat>();
        }
        /// <summary>
        /// Public so the caller can run the first load. It replaces every wrapper with a new one
        /// built around dbclient, sorts by Nev, and makes current the record whose DolgAlkId
        /// matches aktrec. If there is no match, or aktrec is null, the first record becomes
        /// current.
        /// </summary>
        public void LoadDataToGrid(EditableDolgalkSzakkepzesiMunkaszerzodesAdat aktrec)
        {
            m_Szakkepzesik.Clear();
            List<SzakkepzesiMunkaszerzodesAdat> Szakkepzesirekordok = dbclient.SzakkepzesiMunkaszerzodesAdatLevalogat();
            foreach (SzakkepzesiMunkaszerzodesAdat szrek in Szakkepzesirekordok)
            {
                EditableDolgalkSzakkepzesiMunkaszerzodesAdat nszr = new EditableDolgalkSzakkepzesiMunkaszerzodesAdat(dbclient, szrek);
                m_Szakkepzesik.Add(nszr);
            }
            SzakkepzesiRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Szakkepzesik);
            SetOrder();
            SzakkepzesiRecords.Refresh();
            if (aktrec == null)
                SzakkepzesiRecords.MoveCurrentToFirst();
            else
            {
                bool rektalalt = false;
                // Matching is done by DolgAlkId because the wrappers are new objects after each
                // reload.
                foreach (EditableDolgalkSzakkepzesiMunkaszerzodesAdat rec in SzakkepzesiRecords)
                {
                    if (rec.DolgAlkId == aktrec.DolgAlkId)
                    {
                        SzakkepzesiRecords.MoveCurrentTo(rec);
                        rektalalt = true;
                        break;
                    }
                }
                if (!rektalalt)
                    SzakkepzesiRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Must run after SzakkepzesiRecords is assigned. Clearing first keeps a single sort key on
        /// repeated loads.
        /// </summary>
        private void SetOrder()
        {
            SzakkepzesiRecords.SortDescriptions.Clear();
            SzakkepzesiRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("Nev", System.ComponentModel.ListSortDirection.Ascending));
        }

        /// <summary>
        /// Sets Kijelolt on every record in the view. The view has no filter, so this covers the
        /// whole collection.
        /// </summary>
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableDolgalkSzakkepzesiMunkaszerzodesAdat SZrecord in SzakkepzesiRecords)
            {
                SZrecord.Kijelolt = true;
            }
        }

        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableDolgalkSzakkepzesiMunkaszerzodesAdat SZrecord in SzakkepzesiRecords)
            {
                SZrecord.Kijelolt = false;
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
        /// Moves to the first record in Nev order whose name starts with the typed text, ignoring
        /// case. Empty text does nothing. The scroll targets the grid's SelectedItem, so it depends
        /// on that selection following the view's current item.
        /// </summary>
        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            string kif = textBox.Text;
            if(kif!="")
            {
                foreach (EditableDolgalkSzakkepzesiMunkaszerzodesAdat rec in SzakkepzesiRecords)
                {
                    if (rec.Nev.Substring(0, Math.Min(kif.Length, rec.Nev.Length)).ToUpper() == kif.ToUpper())
                    {
                        SzakkepzesiRecords.MoveCurrentTo(rec);
                        SzakkepzesiDataGrid.ScrollIntoView(SzakkepzesiDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes code 1 for all marked records in a single provider call. When nothing is marked
        /// it shows an error and touches neither the database nor the grid.
        /// </summary>
        private void Tanulo_Click(object sender, RoutedEventArgs e)
        {
            if (m_Szakkepzesik.Where(d => d.Kijelolt).Count() == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                // The current row is saved before the reload. Both null checks let the reload fall
                // back to the first row when no view or no current item exists.
                EditableDolgalkSzakkepzesiMunkaszerzodesAdat aktsors = null;
                if (m_SzakkepzesikView != null)
                {
                    if (m_SzakkepzesikView.CurrentItem != null)
                    {
                        aktsors = (EditableDolgalkSzakkepzesiMunkaszerzodesAdat)(m_SzakkepzesikView.CurrentItem);
                    }
                }
                // The ids are taken in collection order, not display order, and include every
                // marked record.
                List<int> dolg_alk_ids = m_Szakkepzesik.Where(d => d.Kijelolt).Select(d => d.DolgAlkId).ToList();

                string HibaSzoveg = string.Empty;
                // A failure is reported with the provider's text. The grid is still reloaded
                // afterwards, so it shows whatever the database now holds.
                if (!dbclient.DolgAlkSzakkepzesiMunkaszerzodesCserel(dolg_alk_ids, (short)1, ref HibaSzoveg))
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + HibaSzoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                LoadDataToGrid(aktsors);
            }
        }

        /// <summary>
        /// Identical to Tanulo_Click except that it passes code 2 to
        /// DolgAlkSzakkepzesiMunkaszerzodesCserel.
        /// </summary>
        private void Felnott_Click(object sender, RoutedEventArgs e)
        {
            if (m_Szakkepzesik.Where(d => d.Kijelolt).Count() == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem kijelölve", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                EditableDolgalkSzakkepzesiMunkaszerzodesAdat aktsors = null;
                if (m_SzakkepzesikView != null)
                {
                    if (m_SzakkepzesikView.CurrentItem != null)
                    {
                        aktsors = (EditableDolgalkSzakkepzesiMunkaszerzodesAdat)(m_SzakkepzesikView.CurrentItem);
                    }
                }
                List<int> dolg_alk_ids = m_Szakkepzesik.Where(d => d.Kijelolt).Select(d => d.DolgAlkId).ToList();
                string HibaSzoveg = string.Empty;
                if (!dbclient.DolgAlkSzakkepzesiMunkaszerzodesCserel(dolg_alk_ids, (short)2, ref HibaSzoveg))
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + HibaSzoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                LoadDataToGrid(aktsors);
            }
        }
    }
}
