/*
 * Shows, in a WPF user control, the letiltás records that the berdataprovider returns for one
 * employee code, and lets the user add, edit, delete, refresh and open them. LoadDataToGrid is the
 * central step: it refills the shared m_Letilts collection from the database, sorts its default
 * view, flags each record through AranyEllenorzes, and restores the selection. The buttons act on
 * the view's CurrentItem and then reload. Alt-key shortcuts raise the same button clicks.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;

#endregion

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for wind_letiltas.xaml
	/// </summary>
    public partial class wind_letiltas : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Default view of m_Letilts. Its CurrentItem is the record that edit, delete, refresh and
        /// select act on.
        /// </summary>
        private ICollectionView m_LetiltsView = null;
        /// <summary>
        /// This single instance is cleared and refilled in place by each reload, so the default
        /// view obtained for it stays the same object.
        /// </summary>
        private ObservableCollection<EditableDolgLetiltRecord> m_Letilts;
        private berdataprovider dbclient = null;
        private EditableDolgozoRecord m_DolgRecord = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setter also raises VanLetilt, because that property depends on the collection's
        /// count and bindings would not otherwise re-read it.
        /// </summary>
        public ICollectionView LetiltRecords
        {
            get { return m_LetiltsView; }
            set
            {
                m_LetiltsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanLetilt"));
                }
            }
        }

        /// <summary>
        /// False both before any collection exists and when the employee has no records.
        /// </summary>
        public bool VanLetilt
        {
            get
            {
                if (m_Letilts == null)
                    return false;
                else
                {
                    return m_Letilts.Count > 0;
                }
            }
        }

        public wind_letiltas(berdataprovider DBClient,EditableDolgozoRecord dolgrec)
        {
            InitializeComponent();
            // Lets the XAML bind directly to LetiltRecords and VanLetilt. dolgrec must not be
            // null, since its DolgKod is read right away.
            this.DataContext = this;
            dbclient = DBClient;
            m_Letilts = new ObservableCollection<EditableDolgLetiltRecord>();
            m_DolgRecord = dolgrec;
            LoadDataToGrid(m_DolgRecord.DolgKod, null);
        }

        
        /// <summary>
        /// Rebuilds the list from the database for DolgKod. Only aktrec's DLetiltAzon is used, to
        /// find that record again among the freshly created instances.
        /// </summary>
        private void LoadDataToGrid(int DolgKod, EditableDolgLetiltRecord aktrec)
        {
            m_Letilts.Clear();
            List<DolgLetilt> letiltasrecords;
            letiltasrecords = dbclient.GetLetiltForDolg(DolgKod);

            foreach (DolgLetilt dolgL in letiltasrecords)
            {
                EditableDolgLetiltRecord rec = new EditableDolgLetiltRecord(dbclient,dolgL);
                m_Letilts.Add(rec);
            }

            // GetDefaultView returns the same view for the same collection, so the old sort
            // descriptions are cleared first; otherwise each reload would stack duplicate sorts.
            LetiltRecords = CollectionViewSource.GetDefaultView(m_Letilts);
            LetiltRecords.SortDescriptions.Clear();
            // Sorted by LetiltTipusPrior, then DolgLetiltPrior within it.
            LetiltRecords.SortDescriptions.Add(new SortDescription("LetiltTipusPrior", ListSortDirection.Ascending));
            LetiltRecords.SortDescriptions.Add(new SortDescription("DolgLetiltPrior", ListSortDirection.Ascending));
            LetiltRecords.Refresh();
            // Each record triggers a full check of its type-and-priority group, so records sharing
            // a group and period recompute the same sum.
            foreach (EditableDolgLetiltRecord rec in m_Letilts)
            {
                AranyEllenorzes(rec.LetiltTipus, rec.DolgLetiltPrior, rec.BeerkezesDatuma, rec.MegszunDat);
            }

            // Moveing to the inserted or first record
            if (aktrec == null)
                LetiltRecords.MoveCurrentToFirst();
            else
            {
                bool recordFound = false;
                // Matches by DLetiltAzon rather than by reference, because the reload created new
                // record objects. The view is walked in sorted order.
                foreach (EditableDolgLetiltRecord rec in LetiltRecords)
                {
                    if (rec.DLetiltAzon == aktrec.DLetiltAzon)
                    {
                        LetiltRecords.MoveCurrentTo(rec);
                        recordFound = true;
                        break;
                    }
                }
                // Falls back to the first row when the record is no longer in the reloaded data,
                // for example after a deletion elsewhere.
                if (!recordFound)
                    LetiltRecords.MoveCurrentToFirst();
            }
        }

        private void UjLetiltButton_Click(object sender, RoutedEventArgs e)
        {
            // Both flags are set to true. The close handler reads UjonnanFelvett to tell a new
            // record from an edited one.
            EditableDolgLetiltRecord rec = new EditableDolgLetiltRecord(dbclient,m_DolgRecord.DolgKod);
            rec.UjDolgLetilt = true;
            rec.UjonnanFelvett = true;
            rec.DolgKod = m_DolgRecord.DolgKod;

            LetiltasRogzitPopup popup = new LetiltasRogzitPopup(dbclient,rec);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új letiltás";
            // Subscribed before ShowDialog, because the modal dialog's Closed handler runs before
            // ShowDialog returns.
            popup.Closed += LetiltasRogzitPopup_Closed;
            popup.ShowDialog();
        }

        private void LetiltasRogzitPopup_Closed(object sender, EventArgs e)
        {
            LetiltasRogzitPopup popup = sender as LetiltasRogzitPopup;
            if (popup != null)
            {
                // Only an accepted dialog triggers a reload. A cancelled dialog is still disposed
                // below.
                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    if (popup.DolgLetiltRecord.UjonnanFelvett)
                    {
                        // The reload right after this clears and refills the collection from the
                        // database, so the grid ends up showing the stored rows. The popup's
                        // record then serves to reselect the saved entry.
                        m_Letilts.Add(popup.DolgLetiltRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("LetiltRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanLetilt"));
                        }
                    }
                    LoadDataToGrid(m_DolgRecord.DolgKod, popup.DolgLetiltRecord);
                }
                if (popup != null)
                {
                    popup.Dispose();
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no row is selected.
            if (m_LetiltsView.CurrentItem != null)
            {
                EditableDolgLetiltRecord aktrecord = (EditableDolgLetiltRecord)m_LetiltsView.CurrentItem;
                // Deletion is refused when the data provider reports dependent data, and the user
                // is then never asked to confirm.
                if (!dbclient.DolgLetiltTorolheto(aktrecord.DLetiltAzon))
                {
                    MessageBox.Show("A letiltás már nem törölhető, vannak hozzá kapcsolódó adatok!", "Hiba",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    if (MessageBox.Show("Biztosan törölni szeretné a letiltást?", "Kérdés", MessageBoxButton.OKCancel) ==
                        MessageBoxResult.OK)
                    {
                        string hiba = string.Empty;

                        // On failure the provider writes its error text into hiba, which is
                        // appended to the message.
                        if (dbclient.DolgLetiltTorol(aktrecord.DLetiltAzon, ref hiba))
                        {
                            MessageBox.Show("A letiltás törlése sikeresen megtörtént.", "Információ", MessageBoxButton.OK,
                                MessageBoxImage.Information);
                            // Passes null because the deleted record cannot be reselected, so the
                            // first row becomes current.
                            LoadDataToGrid(m_DolgRecord.DolgKod, null);
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + hiba, "Hiba",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // CurrentItem may be null on an empty list. LoadDataToGrid then receives null and
            // selects the first row.
            EditableDolgLetiltRecord aktrecord = (EditableDolgLetiltRecord)m_LetiltsView.CurrentItem;
            LoadDataToGrid(m_DolgRecord.DolgKod, aktrecord);
        }

        private void KivalasztButton_Click(object sender, RoutedEventArgs e)
        {   
            // Keeps a single LetiltasWindow open. If one already exists, Vanilyenablak brings it
            // forward instead.
            if (!Vanilyenablak("LetiltasWindow"))
            {
                if (LetiltRecords.CurrentItem != null)
                {
                    EditableDolgLetiltRecord aktrec = (EditableDolgLetiltRecord) LetiltRecords.CurrentItem;
                    // Marks the live grid record as existing before handing it to the window.
                    aktrec.UjDolgLetilt = false;
                    LetiltasWindow ablak = new LetiltasWindow(dbclient,this.m_DolgRecord, aktrec);
                    ablak.Name = "LetiltasWindow";
                    ablak.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Activates the first application window whose Name matches and returns true. Returns
        /// false when none matches.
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

        private void ModosittButton_Click(object sender, RoutedEventArgs e)
        {
            if (LetiltRecords.CurrentItem != null)
            {
                // The popup edits the selected record instance itself. Clearing both flags makes
                // the close handler only reload, not add the record.
                LetiltasRogzitPopup popup = new LetiltasRogzitPopup(dbclient,(EditableDolgLetiltRecord)LetiltRecords.CurrentItem);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Letiltás adatainak módosítása";
                popup.DolgLetiltRecord.UjDolgLetilt = false;
                popup.DolgLetiltRecord.UjonnanFelvett = false;
                popup.Closed += LetiltasRogzitPopup_Closed;
                popup.ShowDialog();
            }
        }

        /// <summary>
        /// Sums AranySzazalek over records of the same type and priority whose period overlaps
        /// [letilttol, letiltig]: another record counts if it ends after this start (or has no end)
        /// and begins before this end (or this period is open). For example, type 1, priority 1:
        /// record A is 60% from January to June, record B is 40% from March with no end. For A, B
        /// counts (null end, March &lt; June), and A counts itself, so the sum is 100 and no flag
        /// is set. A null letilttol makes the lifted &gt; comparison false, so only open-ended
        /// records match.
        /// </summary>
        private void AranyEllenorzes(int letilttipus, decimal dletiltprior, DateTime? letilttol, DateTime? letiltig)
        {
            decimal sum;
            sum = 0;
            foreach (EditableDolgLetiltRecord items in m_Letilts)
            {
                if (items.LetiltTipus == letilttipus && items.DolgLetiltPrior == dletiltprior &&
                    ((items.MegszunDat > letilttol) || (items.MegszunDat == null)) &&
                    ((items.BeerkezesDatuma < letiltig) || (letiltig == null)))
                {
                    // Each matching record must have AranySzazalek set, since its Value is read
                    // directly.
                    sum = sum + items.AranySzazalek.Value;
                }
            }

            // Only entries of the same type and priority with exactly this period get the flag,
            // so each entry's flag reflects the shares overlapping its own period.
            foreach (EditableDolgLetiltRecord items in m_Letilts)
            {
                if (items.LetiltTipus == letilttipus && items.DolgLetiltPrior == dletiltprior &&
                    items.BeerkezesDatuma == letilttol && items.MegszunDat == letiltig)
                {
                    // Any total other than exactly 100, whether 90 or 110, sets "!". A total of
                    // 100 clears the flag.
                    if (sum != 100)
                        items.Hibas = "!";
                    else
                        items.Hibas = string.Empty;
                }

            }
        }

        /// <summary>
        /// While Alt is held, WPF reports the key as Key.System, so the real key is read from
        /// SystemKey.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.J:
                        // Clicks are raised only for enabled buttons, so a shortcut can do nothing
                        // a disabled button would block.
                        if (UjLetiltButton.IsEnabled)
                            UjLetiltButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjLetiltButton));
                        break;
                    case Key.M:
                        if (ModosittButton.IsEnabled)
                            ModosittButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModosittButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                    case Key.K:
                        if (KivalasztButton.IsEnabled)
                            KivalasztButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, KivalasztButton));
                        break;
                    // Alt+L is caught here but has no action.
                    case Key.L:
                        break;
                }
            }
        }
    }
}
