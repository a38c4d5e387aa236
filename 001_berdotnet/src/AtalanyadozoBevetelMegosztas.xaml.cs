/*
 * Shows and edits how one month's revenue is split into date segments, each
 * EditableAtalanyAdozoBevetelBontasRecord covering a range bounded by the change dates from
 * JogviszMinValtasokHonapban. LoadDataToGrid reads the stored rows and compares them with the
 * segments those dates imply. It offers to delete mismatching rows, and it creates fresh segments
 * when no rows remain. The grid binds to the default view of one ObservableCollection kept for the
 * window's lifetime. The modify button reloads in edit mode and begins an edit on every row, the
 * store button replaces the month's rows and upserts the month total, and the cancel button rolls
 * the rows back, while key handlers move the view's current item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for AtalanyadozoBevetelMegosztas.xaml
    /// </summary>
    public partial class AtalanyadozoBevetelMegosztas : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private String m_WindowTitle = String.Empty;
        private Int32 m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Created once in the constructor and afterwards only cleared and refilled, so
        /// CollectionViewSource.GetDefaultView returns the same view on every reload and the
        /// handlers attached in the SizeChanged handler stay attached.
        /// </summary>
        private ObservableCollection<EditableAtalanyAdozoBevetelBontasRecord> m_BevetelBontasok;
        private ICollectionView m_BontasView = null;
        /// <summary>
        /// Copied into each record as it is created, so it must be set before LoadDataToGrid runs
        /// for new rows to start in edit mode.
        /// </summary>
        private Boolean m_InEditMode = false;
        private Int32 m_Ev;
        private Int32 m_Honap;
        /// <summary>
        /// Page step for PageUp and PageDown, taken from the grid ScrollViewer's ViewportHeight; it
        /// stays 0 until SetSorokSzama finds the viewer, and until then those keys do not move the
        /// current row.
        /// </summary>
        private Double m_SorokSzamaGridben = 0;


        public AtalanyadozoBevetelMegosztas(berdataprovider DBClient, Int32 ev, Int32 honap)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Ev = ev;
            m_Honap = honap;
            m_BevetelBontasok = new ObservableCollection<EditableAtalanyAdozoBevetelBontasRecord>();
            LoadDataToGrid();
        }

        public ICollectionView BontasRecords
        {
            get { return m_BontasView; }
            set { m_BontasView = value; if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("BontasRecords")); } }
        }
        public Boolean InEditMode
        {
            get { return m_InEditMode; }
            set { m_InEditMode = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("InEditMode")); }
        }

        private void LoadDataToGrid()
        {
            String txt = String.Empty;
            this.m_BevetelBontasok.Clear();
            try
            {
                // Stored rows are loaded first; the segments computed below are only compared
                // against them unless the user agrees to replace them.
                List<AtalanyBevetelBonta> l = dbclient.GetAtalanyadozoBevetelBontasok(this.m_Ev, this.m_Honap);

                foreach (AtalanyBevetelBonta item in l)
                {
                    EditableAtalanyAdozoBevetelBontasRecord peld = new EditableAtalanyAdozoBevetelBontasRecord(dbclient, item);
                    peld.InEditMode = m_InEditMode;
                    this.m_BevetelBontasok.Add(peld);
                }

                List<DateTime> JogviszMinValtasok = dbclient.JogviszMinValtasokHonapban(this.m_Ev, this.m_Honap);

                DateTime honapelso = new DateTime(this.m_Ev, this.m_Honap, 1);
                DateTime honaputolso = new DateTime(this.m_Ev, this.m_Honap, DateTime.DaysInMonth(this.m_Ev, this.m_Honap));
                // Start of the next segment; each change date later than it closes a segment on
                // the day before and becomes the next start.
                DateTime datumkov = honapelso;

                Boolean InsertNeedRecord = false;

                if (this.m_BevetelBontasok.Count == 0)
                {
                    InsertNeedRecord = true;
                }
                else
                {
                    Boolean Hibas = false;
                    foreach (DateTime jdatum in JogviszMinValtasok)
                    {
                        // Dates not later than the current start, such as a change on day 1 or a
                        // repeated date, produce no segment; in a 30-day month with a change on
                        // day 11, the segments are days 1–10 and 11–30.
                        if (jdatum > datumkov)
                        {
                            // Built only for comparison and not added; a computed segment with no
                            // stored row of the same year, month and bounds marks the stored split
                            // as mismatching.
                            EditableAtalanyAdozoBevetelBontasRecord peld = new EditableAtalanyAdozoBevetelBontasRecord(this.dbclient, this.m_Ev, this.m_Honap, datumkov, jdatum.AddDays(-1));
                            peld.InEditMode = m_InEditMode;
                            datumkov = jdatum;
                            if (this.m_BevetelBontasok.Where(b => b.Ev == peld.Ev && b.Honap == peld.Honap && b.Datumtol == peld.Datumtol && b.Datumig == peld.Datumig).Count() == 0)
                            {
                                Hibas = true;
                            }
                        }
                    }
                    // The closing segment up to the last day exists only when some change date
                    // moved the start past day 1, so a month without such a date yields no
                    // computed segments.
                    if (datumkov <= honaputolso && datumkov > honapelso)
                    {
                        EditableAtalanyAdozoBevetelBontasRecord peld = new EditableAtalanyAdozoBevetelBontasRecord(this.dbclient, this.m_Ev, this.m_Honap, datumkov, honaputolso);
                        peld.InEditMode = m_InEditMode;
                        if (this.m_BevetelBontasok.Where(b => b.Ev == peld.Ev && b.Honap == peld.Honap && b.Datumtol == peld.Datumtol && b.Datumig == peld.Datumig).Count() == 0)
                        {
                            Hibas = true;
                        }
                    }
                    if (Hibas)
                    {
                        // Deletion happens only after OK; with Cancel, the mismatching stored rows
                        // are shown unchanged and no segments are generated.
                        if (MessageBox.Show("Az adott hónaphoz már vannak megosztás rekordok rögzítve, de a dátum intervallumok nem egyeznek a biztosítási jogviszonyban a nyugdíjashoz kapcsolodó dátumokkal. Felülírjam a meglévő megosztást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                        {
                            if (!this.dbclient.AtalanyadozoBevetelBontasokTorol(this.m_Ev,this.m_Honap, ref txt)) 
                            {
                                MessageBox.Show(this, "Hiba történt a korábi adatok törlése közben!" + Environment.NewLine + txt, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                // Cleared only after a successful delete; if the delete fails, the
                                // stored rows stay and no new segments are added.
                                this.m_BevetelBontasok.Clear();
                                InsertNeedRecord = true;
                            }
                        }
                    }
                }

                if (InsertNeedRecord)
                {
                    // Restarts from the first day because the comparison pass above advanced
                    // datumkov.
                    datumkov = honapelso;
                    foreach (DateTime jdatum in JogviszMinValtasok)
                    {
                        if (jdatum > datumkov)
                        {
                            EditableAtalanyAdozoBevetelBontasRecord peld = new EditableAtalanyAdozoBevetelBontasRecord(this.dbclient, this.m_Ev, this.m_Honap, datumkov, jdatum.AddDays(-1));
                            peld.InEditMode = m_InEditMode;
                            datumkov = jdatum;

                            this.m_BevetelBontasok.Add(peld);
                        }
                    }
                    if (datumkov <= honaputolso && datumkov > honapelso)
                    {
                        EditableAtalanyAdozoBevetelBontasRecord peld = new EditableAtalanyAdozoBevetelBontasRecord(this.dbclient, this.m_Ev, this.m_Honap, datumkov, honaputolso);
                        peld.InEditMode = m_InEditMode;
                        this.m_BevetelBontasok.Add(peld);
                    }
                }

                // Reassigning raises PropertyChanged so the grid rebinds; the catch block sets the
                // view too, so the grid still shows whatever rows were loaded before the
                // exception.
                this.BontasRecords = CollectionViewSource.GetDefaultView(this.m_BevetelBontasok);
            }
            catch (Exception ex)
            {
                this.BontasRecords = CollectionViewSource.GetDefaultView(this.m_BevetelBontasok);
                MessageBox.Show(this, "Hiba történt az adatok leválogatása közben!" + Environment.NewLine + txt + Environment.NewLine + ex.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public String WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The prompt appears only in edit mode and only when at least one row reports
            // Valtozott; Cancel keeps the window open.
            if (m_InEditMode)
            {
                if (this.m_BevetelBontasok.Where(b => b.Valtozott == true).Count() != 0)
                {
                    if (MessageBox.Show("Biztos, hogy tárolás nélkül szeretné bezárni az ablakot? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += (a, b) => DragMove();
            // Reads the page step once the window is loaded; SizeChanged updates it afterwards.
            SetSorokSzama();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Set before reloading so every record created by LoadDataToGrid starts with
            // InEditMode true; the reload may also show the overwrite prompt.
            this.InEditMode = true;
            this.LoadDataToGrid();
            foreach (EditableAtalanyAdozoBevetelBontasRecord itemr in this.BontasRecords)
            {
                // Every row gets BeginEdit here, and the store button later calls EndEdit on each
                // row while the cancel button calls CancelEdit.
                itemr.BeginEdit();
            }
        }

        private void NumericTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Each handled key is marked Handled so the numeric text box does not also process it;
            // Left and Right are left unhandled so the caret still moves inside the text.
            switch (e.Key)
            {
                case Key.Up:
                    if (!this.BontasRecords.IsCurrentBeforeFirst)
                    {
                        this.BontasRecords.MoveCurrentToPrevious();
                        if (this.BevetelBontasDataGrid.SelectedItem != null) this.BevetelBontasDataGrid.ScrollIntoView(this.BevetelBontasDataGrid.SelectedItem);
                    }
                    e.Handled = true;
                    break;

                // Enter behaves like Down and moves to the next row.
                case Key.Enter:
                case Key.Down:
                    if (!this.BontasRecords.IsCurrentAfterLast)
                    {
                        this.BontasRecords.MoveCurrentToNext();
                        if (this.BevetelBontasDataGrid.SelectedItem != null) this.BevetelBontasDataGrid.ScrollIntoView(this.BevetelBontasDataGrid.SelectedItem);
                    }
                    e.Handled = true;
                    break;

                case Key.Home:
                    this.BontasRecords.MoveCurrentToFirst();
                    if (this.BevetelBontasDataGrid.SelectedItem != null) this.BevetelBontasDataGrid.ScrollIntoView(this.BevetelBontasDataGrid.SelectedItem);
                    e.Handled = true;
                    break;

                case Key.End:
                    this.BontasRecords.MoveCurrentToLast();
                    if (this.BevetelBontasDataGrid.SelectedItem != null) this.BevetelBontasDataGrid.ScrollIntoView(this.BevetelBontasDataGrid.SelectedItem);
                    e.Handled = true;
                    break;

                case Key.Tab:
                    // Only the left Shift key is checked; Shift+Tab moves back and plain Tab moves
                    // forward through rows, not between controls.
                    if (Keyboard.IsKeyDown(Key.LeftShift))
                    {
                        if (!this.BontasRecords.IsCurrentBeforeFirst)
                        {
                            this.BontasRecords.MoveCurrentToPrevious();
                            if (this.BevetelBontasDataGrid.SelectedItem != null) this.BevetelBontasDataGrid.ScrollIntoView(this.BevetelBontasDataGrid.SelectedItem);
                        }
                    }
                    else
                    {
                        if (!this.BontasRecords.IsCurrentAfterLast)
                        {
                            this.BontasRecords.MoveCurrentToNext();
                            if (this.BevetelBontasDataGrid.SelectedItem != null) this.BevetelBontasDataGrid.ScrollIntoView(this.BevetelBontasDataGrid.SelectedItem);
                        }
                    }
                    e.Handled = true;
                    break;

                case Key.Prior:
                    // Moves back one page, clamped to 0: position 12 with a step of 10 goes to 2,
                    // and position 5 goes to 0. Convert.ToInt32 rounds a fractional step to the
                    // nearest integer.
                    Int32 pul = Math.Max(0, Convert.ToInt32(this.BontasRecords.CurrentPosition - m_SorokSzamaGridben));
                    this.BontasRecords.MoveCurrentToPosition(pul);
                    if (this.BevetelBontasDataGrid.SelectedItem != null) this.BevetelBontasDataGrid.ScrollIntoView(this.BevetelBontasDataGrid.SelectedItem);
                    e.Handled = true;
                    break;
                case Key.Next:
                    // ICollectionView exposes no count, so the rows are counted by enumerating the
                    // view.
                    Int32 cnt = 0;
                    foreach (EditableAtalanyAdozoBevetelBontasRecord itemr in this.BontasRecords)
                    {
                        cnt++;
                    }
                    // Moves forward one page, clamped to the last row: with 8 rows, position 5 and
                    // a step of 10, the target is min(7, 15) = 7.
                    Int32 pul2 = Math.Min(cnt - 1, Convert.ToInt32(this.BontasRecords.CurrentPosition + m_SorokSzamaGridben));
                    this.BontasRecords.MoveCurrentToPosition(pul2);
                    if (this.BevetelBontasDataGrid.SelectedItem != null) this.BevetelBontasDataGrid.ScrollIntoView(this.BevetelBontasDataGrid.SelectedItem);
                    e.Handled = true;
                    break;

                case Key.Left:
                    break;
                case Key.Right:
                    break;

            }

        }

        /// <summary>
        /// Saving deletes all of the month's rows first and then inserts each row again, inside one
        /// transaction, so a failure partway leaves the rows stored before.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is deleted or stored unless the user confirms with OK.
            if (MessageBox.Show("Biztosan szeretné tárolni a módosított bevételeket? ", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string txt=String.Empty;
                // Disposing the transaction without Commit rolls back the delete and the inserts.
                dbclient.wkdc.Connection.Open();
                System.Data.Common.DbTransaction transaction = dbclient.wkdc.Connection.BeginTransaction();
                try
                {
                if (dbclient.AtalanyadozoBevetelBontasokTorol(this.m_Ev, this.m_Honap, ref txt))
                {
                    // Sum of the saved rows' Bevetel, written below as the month total; rows of
                    // 100 and 250 give 350.
                    Decimal ossz = 0;
                    foreach (EditableAtalanyAdozoBevetelBontasRecord itemr in this.BontasRecords)
                    {
                        AtalanyBevetelBonta muvidoz = new AtalanyBevetelBonta { ev=itemr.Ev,honap=itemr.Honap, datumtol=itemr.Datumtol, datumig=itemr.Datumig, bevetel=itemr.Bevetel};
                        // Each row is inserted with operation code 0; a failure returns at once
                        // and skips Commit, and rows processed before it have already had EndEdit
                        // called.
                        if (!dbclient.AtalanyBevetelBontasMuv(muvidoz, 0, ref txt))
                        {
                            MessageBox.Show("Hiba történt a bevétel bontások tárolása közben: " + Environment.NewLine + txt, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                        ossz += itemr.Bevetel;
                        itemr.EndEdit();
                    }
                    AtalanyBevetel bev = new AtalanyBevetel {ev=Convert.ToInt16(this.m_Ev) , honap=Convert.ToInt16(this.m_Honap), bevetel=ossz, bevetel_modidat=DateTime.Now };
                    // The month total uses code 1 when a total already exists and 0 when it does
                    // not.
                    Int16 muvtip = dbclient.AtalanyBevetelExists(bev) ? (Int16)1 : (Int16)0;
                    if (!dbclient.AtalanyBevetelMuv(bev, muvtip,ref txt))
                    {
                        MessageBox.Show("Hiba történt a bevételek tárolása közben: " + Environment.NewLine + txt, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        // Returning from inside try still runs the finally block but leaves
                        // InEditMode true, so the user can retry or cancel.
                        return;
                    }
                    transaction.Commit();
                }
                else
                {
                    MessageBox.Show("Hiba történt a korábban rögzített bevétel bontások törlése  közben: " + Environment.NewLine + txt, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                }
                finally
                {
                    transaction.Dispose();
                    // The connection was opened explicitly above, so it is closed here on every
                    // path, including the early returns.
                    dbclient.wkdc.Connection.Close();
                }
                // Reached only after Commit, because each failure path returns earlier.
                this.InEditMode = false;


            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Each row's edit is cancelled without reloading the grid, so the rows show whatever
            // CancelEdit restores.
            foreach (EditableAtalanyAdozoBevetelBontasRecord itemr in this.BontasRecords)
            {
                itemr.CancelEdit();
            }
            this.InEditMode = false;
        }

        private void SetSorokSzama()
        {
            // FindChild searches the grid's visual tree; when it finds no ScrollViewer, the
            // previous page step is kept.
            ScrollViewer peldSV = VisualTreeHelpers.FindChild<ScrollViewer>(BevetelBontasDataGrid);

            if (peldSV != null)
            {
                m_SorokSzamaGridben = peldSV.ViewportHeight;
            }
        }

        private void BevetelBontasDataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Removing before adding keeps exactly one subscription of each handler however often
            // the size changes; BontasRecords is already set because LoadDataToGrid assigns it on
            // both its success and error paths.
            BontasRecords.CurrentChanging -= BontasRecords_CurrentChanging;
            BontasRecords.CurrentChanged -= BontasRecords_CurrentChanged;
            BontasRecords.CurrentChanging += BontasRecords_CurrentChanging;
            BontasRecords.CurrentChanged += BontasRecords_CurrentChanged;
            SetSorokSzama();
        }
        private void BontasRecords_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            // Clears the focus flag on the row being left, before the current item changes.
            if (BontasRecords.CurrentItem != null)
            {
                EditableAtalanyAdozoBevetelBontasRecord rec = (EditableAtalanyAdozoBevetelBontasRecord)BontasRecords.CurrentItem;
                rec.NumerikusErtekIsFocused = false;
            }
        }
        private void BontasRecords_CurrentChanged(object sender, EventArgs e)
        {
            if (BontasRecords.CurrentItem != null)
            {
                EditableAtalanyAdozoBevetelBontasRecord rec = (EditableAtalanyAdozoBevetelBontasRecord)BontasRecords.CurrentItem;
                rec.NumerikusErtekIsFocused = true;
                // Sets the flag on the newly current row, then Refresh rebuilds the view so the
                // grid picks up the changed flags.
                BontasRecords.Refresh();
            }
        }

    }
}
