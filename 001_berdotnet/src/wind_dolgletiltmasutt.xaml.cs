/*
 * Shows a grid of DolgLetiltMasutt rows for one DolgKod, DLetiltAzon and FelbontAzon taken from
 * the two records passed to the constructor, and computes totals from them and from the
 * DolgLevontLetilt rows for the same keys. The constructor loads both collections through
 * berdataprovider. LoadDataToGrid rebuilds the grid list, sorts its default view by MegfizDatum
 * and restores the current row. The add and edit buttons open a DolgLetiltMasuttPopup whose Closed
 * handler appends or refreshes the row, then warns when FenmaradoOsszeg is negative; delete
 * removes the row only after the provider reports success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_dolgletiltmasutt : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list for the grid; m_DolgLetiltMasuttsView is the default view over this same
        /// instance, so adds and removes here appear in the grid.
        /// </summary>
        ObservableCollection<EditableDolgLetiltMasuttRecord> m_DolgLetiltMasutts = null;
        ICollectionView m_DolgLetiltMasuttsView = null;
        /// <summary>
        /// The three keys are copied from the constructor arguments and reused by every reload and
        /// by each new record.
        /// </summary>
        private int m_Dolgkod = 0;
        private int m_DLetiltAzon = 0;
        private int m_DLFelbontAzon = 0;

        private berdataprovider dbclient = null;

        /// <summary>
        /// The parent records are kept because every wrapped row is built with their Record values
        /// and FenmaradoOsszeg reads their amounts and flags.
        /// </summary>
        EditableDolgLetiltFelbontRecord m_LetiltFelbontRecord = null;
        EditableDolgLetiltRecord m_LetiltRecord = null;
        /// <summary>
        /// Filled only by the constructor's LoadLevontData call and read only by OsszesLevont and
        /// OsszesBehajtJutalek.
        /// </summary>
        ObservableCollection<EditableDolgLevontLetiltRecord> m_DolgLevontLetilts = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_dolgletiltmasutt(berdataprovider DBClient, EditableDolgLetiltRecord LetiltRecord, EditableDolgLetiltFelbontRecord LetiltFelbontRecord)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;

            dbclient = DBClient;

            m_DolgLetiltMasutts = new ObservableCollection<EditableDolgLetiltMasuttRecord>();
            m_Dolgkod = LetiltRecord.DolgKod;
            m_DLetiltAzon = LetiltRecord.DLetiltAzon;
            m_DLFelbontAzon = LetiltFelbontRecord.FelbontAzon;
            m_LetiltFelbontRecord = LetiltFelbontRecord;
            m_LetiltRecord = LetiltRecord;
            m_DolgLevontLetilts = new ObservableCollection<EditableDolgLevontLetiltRecord>();
            LoadLevontData(m_LetiltRecord, m_LetiltFelbontRecord, null);
            // Needs m_LetiltRecord and m_LetiltFelbontRecord already assigned, because each loaded
            // row is wrapped with their Record values.
            LoadDataToGrid(m_Dolgkod, m_DLetiltAzon, m_DLFelbontAzon, null);
        }

        /// <summary>
        /// Clears and refills m_DolgLevontLetilts for the letilt's DolgKod and DLetiltAzon and the
        /// felbont's FelbontAzon, wrapping each row with both parent Records.
        /// </summary>
        private void LoadLevontData(EditableDolgLetiltRecord letiltrec, EditableDolgLetiltFelbontRecord letiltfelbrec, EditableDolgLevontLetiltRecord aktrec)
        {
            m_DolgLevontLetilts.Clear();
            List<DolgLevontLetilt> tablearecords = dbclient.GetDolgLevontLetiltForDolgLetiltFelbont(letiltrec.DolgKod, letiltrec.DLetiltAzon, letiltfelbrec.FelbontAzon);
            foreach (DolgLevontLetilt tablearec in tablearecords)
            {
                EditableDolgLevontLetiltRecord drec = new EditableDolgLevontLetiltRecord(dbclient, tablearec, letiltrec.Record, letiltfelbrec.Record);
                m_DolgLevontLetilts.Add(drec);
            }
        }

        /// <summary>
        /// Reads LevontLetilt.Value, so every levont row must carry a value; an empty list sums to
        /// 0.
        /// </summary>
        public decimal OsszesLevont
        {
            get
            {
                return (from l in m_DolgLevontLetilts.Cast<EditableDolgLevontLetiltRecord>()
                        select l.LevontLetilt.Value).Sum();
            }
        }

        /// <summary>
        /// Sums the underlying list rather than the view, so sorting never changes the total.
        /// </summary>
        public decimal MasuttLevontOsszesen
        {
            get
            {
                return (from l in m_DolgLetiltMasutts.Cast<EditableDolgLetiltMasuttRecord>()
                        select l.MegfizOsszeg.Value).Sum();
            }
        }

        public decimal OsszesBehajtJutalek
        {
            get
            {
                return (from l in m_DolgLevontLetilts.Cast<EditableDolgLevontLetiltRecord>()
                        select l.BehajtasiJutalek).Sum();
            }
        }

        #region BINDABLE FOR GRID
        /// <summary>
        /// The setter also raises VanDolgLetiltMasutt, so anything bound to the empty-grid flag
        /// re-evaluates whenever the view is replaced.
        /// </summary>
        public System.ComponentModel.ICollectionView DolgLetiltMasuttRecords
        {
            get
            {
                return m_DolgLetiltMasuttsView;
            }
            set
            {
                m_DolgLetiltMasuttsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltMasuttRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanDolgLetiltMasutt"));
                }
            }
        }

        public bool VanDolgLetiltMasutt
        {
            get
            {
                if (m_DolgLetiltMasutts == null)
                    return false;
                else
                    return (m_DolgLetiltMasutts.Count > 0);
            }
        }
        #endregion

        #region GRID METHODS
        /// <summary>
        /// Reloads every row from the provider, rebinds the view, sorts it, then reselects aktrec
        /// by megfiz_azon, falling back to the first row when aktrec is null or no longer present.
        /// </summary>
        private void LoadDataToGrid(int Dolgkod, int DletiltAzon, int DLFelbontAzon, EditableDolgLetiltMasuttRecord aktrec)
        {
            m_DolgLetiltMasutts.Clear();
            List<DolgLetiltMasutt> tablearecords = dbclient.GetDolgLetiltMasuttForDolgLetiltFelbont(Dolgkod, DletiltAzon,DLFelbontAzon);
            foreach (DolgLetiltMasutt tablearec in tablearecords)
            {
                EditableDolgLetiltMasuttRecord drec = new EditableDolgLetiltMasuttRecord(dbclient, tablearec,m_LetiltRecord.Record,m_LetiltFelbontRecord.Record);
                m_DolgLetiltMasutts.Add(drec);
            }
            // GetDefaultView returns the same view for the same list instance, so repeated reloads
            // reuse one view and its SortDescriptions.
            DolgLetiltMasuttRecords = CollectionViewSource.GetDefaultView(m_DolgLetiltMasutts);
            DolgLetiltMasuttRecords.Refresh();
            // Sorting happens before the current row is chosen, so MoveCurrentToFirst lands on the
            // earliest MegfizDatum.
            SetOrder();
            if (aktrec == null)
                DolgLetiltMasuttRecords.MoveCurrentToFirst();
            else
            {
                bool ismegvan = false;
                // Reloaded rows are new objects, so the old current row is found by megfiz_azon
                // rather than by reference.
                foreach (EditableDolgLetiltMasuttRecord szRec in DolgLetiltMasuttRecords)
                {
                    if (szRec.Record.megfiz_azon == aktrec.Record.megfiz_azon)
                    {
                        DolgLetiltMasuttRecords.MoveCurrentTo(szRec);
                        ismegvan = true;
                        break;
                    }
                }
                if (!ismegvan)
                    DolgLetiltMasuttRecords.MoveCurrentToFirst();
            }
        }

        private void SetOrder()
        {
            // Clearing first keeps repeated reloads from stacking duplicate sort keys.
            DolgLetiltMasuttRecords.SortDescriptions.Clear();
            DolgLetiltMasuttRecords.SortDescriptions.Add(new SortDescription("MegfizDatum", ListSortDirection.Ascending));
        }
        #endregion

        #region BUTTON METHODS
        private void UjDolgLetiltMasuttButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is created with the three stored keys; the popup fills in the rest.
            DolgLetiltMasuttPopup pure = new DolgLetiltMasuttPopup(dbclient, new EditableDolgLetiltMasuttRecord(dbclient,m_Dolgkod,m_DLetiltAzon,m_DLFelbontAzon));
            pure.Owner = Window.GetWindow(this);
            pure.WindowTitle = "Új másutt megfizetett összeg";
            pure.DolgLetiltMasuttRecord.UjDolgLetiltMasutt = true;
            // The same Closed handler serves both the add and edit paths and tells them apart by
            // UjDolgLetiltMasutt.
            pure.Closed += DolgLetiltMasuttPopup_Closed;
            pure.ShowDialog();
        }

        private void DolgLetiltMasuttPopup_Closed(object sender, EventArgs e)
        {
            DolgLetiltMasuttPopup pure = sender as DolgLetiltMasuttPopup;
            if (pure != null)
            {
                // Unsubscribed so the closed popup is not kept referenced by this control.
                pure.Closed -= DolgLetiltMasuttPopup_Closed;
                // DialogResult is nullable; only an explicit true counts as a save.
                if (pure.DialogResult.HasValue && pure.DialogResult.Value)
                {
                    if (pure.DolgLetiltMasuttRecord.UjDolgLetiltMasutt)
                    {
                        // The saved Record is wrapped anew with the parent Records, matching how
                        // LoadDataToGrid builds rows.
                        EditableDolgLetiltMasuttRecord add = new EditableDolgLetiltMasuttRecord(dbclient, pure.DolgLetiltMasuttRecord.Record, m_LetiltRecord.Record, m_LetiltFelbontRecord.Record);
                        m_DolgLetiltMasutts.Add(add);
                        DolgLetiltMasuttRecords.MoveCurrentTo(add);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltMasuttRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanDolgLetiltMasutt"));
                        }
                    }
                    else
                    {
                        // In the edit path the popup was given the grid's own record object, so a
                        // refresh re-sorts and redraws it.
                        DolgLetiltMasuttRecords.Refresh();
                    }
                    // The warning comes after the change, so the row stays saved even when the
                    // balance goes negative.
                    if (FenmaradoOsszeg < 0)
                    {
                        MessageBox.Show("Ennek az összegnek a rögzítésével a fennmaradó érték negatív lesz!",
                            "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no row is current.
            if (m_DolgLetiltMasuttsView.CurrentItem != null)
            {
                DolgLetiltMasuttPopup pure = new DolgLetiltMasuttPopup(dbclient, (EditableDolgLetiltMasuttRecord)m_DolgLetiltMasuttsView.CurrentItem);
                pure.Owner = Window.GetWindow(this);
                pure.WindowTitle = "Másutt megfizetett összeg módosítása";
                pure.DolgLetiltMasuttRecord.UjDolgLetiltMasutt = false;
                pure.Closed += DolgLetiltMasuttPopup_Closed;
                pure.ShowDialog();
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_DolgLetiltMasuttsView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableDolgLetiltMasuttRecord rec = (EditableDolgLetiltMasuttRecord)m_DolgLetiltMasuttsView.CurrentItem;
                    string szoveg = string.Empty;
                    // Operation code 2 is used for deletion; on failure szoveg carries the
                    // provider's message into the error box.
                    if (!dbclient.DolgLetiltMasuttMuv(rec.Record, 2, ref szoveg))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + szoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // The row leaves the local list only after the provider call succeeds.
                        m_DolgLetiltMasutts.Remove(rec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltMasuttRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanDolgLetiltMasutt"));
                        }
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // CurrentItem may be null, in which case LoadDataToGrid selects the first row.
            EditableDolgLetiltMasuttRecord aktrec = (EditableDolgLetiltMasuttRecord)m_DolgLetiltMasuttsView.CurrentItem;
            LoadDataToGrid(m_Dolgkod, m_DLetiltAzon, m_DLFelbontAzon, aktrec);
        }

        /// <summary>
        /// Returns 0 for Szazalekos breakdowns; otherwise Osszeg minus both paid totals, adding
        /// back the bj_szaz share when KellBehajtasiJutalek is set, rounded to a whole number with
        /// halves away from zero.
        /// </summary>
        public decimal FenmaradoOsszeg
        {
            get
            {
                if (m_LetiltFelbontRecord.Szazalekos)
                    return (decimal)0;
                else
                {
                    decimal bj = 0;
                    decimal bjare = 0;
                    if (m_LetiltFelbontRecord.KellBehajtasiJutalek)
                    {
                        // The paid totals include the bj_szaz share, so it is extracted as
                        // amount*p/(100+p): with p=10, Osszeg 100000, OsszesLevont 22000 and
                        // MasuttLevontOsszesen 11000, bjare=2000 and bj=1000, giving
                        // 100000-22000-11000+2000+1000 = 70000.
                        bj = (MasuttLevontOsszesen * m_LetiltRecord.Record.bj_szaz.Value) / (100 + m_LetiltRecord.Record.bj_szaz.Value);
                        bjare = (OsszesLevont * m_LetiltRecord.Record.bj_szaz.Value) / (100 + m_LetiltRecord.Record.bj_szaz.Value);
                    }

                    return Math.Round(m_LetiltFelbontRecord.Osszeg.Value - OsszesLevont - MasuttLevontOsszesen + bjare + bj, 0, MidpointRounding.AwayFromZero);
                }
            }
        }
        #endregion
    }
}
