/*
 * Lists, edits and saves one year's set of extra parameters, which the data provider keeps as a
 * single XML string. LoadDataToGrid fetches that string for m_Ev, parses it into
 * EditableEgyebvaltRecord wrappers in m_EgyebPars, and shows them through the collection's default
 * view, sorted by description or by name according to Sorrend. Values are edited in place while
 * InEditMode is on, and navigation keys in the value boxes move the current row. New entries and
 * renames go through the modal EgyebParPopup dialog. Saving, and each accepted add, rename or
 * delete, serialises the whole list back to XML in view order and writes it for the year in one
 * call.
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

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_egyebpar.xaml
    /// </summary>
    public partial class wind_egyebpar : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list of the shown rows. It is cleared and refilled in place rather than
        /// replaced, so its default view, and the current-row handlers attached to that view, stay
        /// the same object across reloads.
        /// </summary>
        private ObservableCollection<EditableEgyebvaltRecord> m_EgyebPars;
        /// <summary>
        /// Default view of m_EgyebPars; sorting, the current row and keyboard navigation all act on
        /// this view.
        /// </summary>
        private ICollectionView m_EgyebParsView = null;
        private bool m_InEditMode;
        /// <summary>
        /// Year whose parameter set is loaded and saved.
        /// </summary>
        private int m_Ev;
        /// <summary>
        /// Viewport height of the grid's ScrollViewer, used as the number of rows that PageUp and
        /// PageDown jump; it stays 0 until the grid has been measured.
        /// </summary>
        private double m_SorokSzamaGridben = 0;
        /// <summary>
        /// True while the search box has focus; it stops current-row changes from setting the
        /// value-field focus flag, so typing a search is not interrupted.
        /// </summary>
        private bool m_Keres = false;
        private berdataprovider sqlkapcs = null;
        /// <summary>
        /// Sort mode: 0 sorts by ValtLeir and 1 by ValtNev, matching the codes in m_Sorrendek.
        /// </summary>
        private short m_Sorrend = 0;
        private string m_Keresett = string.Empty;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Loads the rows at once with no row to restore, so the first row becomes current; the
        /// view handlers are attached later in Loaded, so this first load does not fire them.
        /// </summary>
        public wind_egyebpar(berdataprovider DBClient, short Ev)
        {
            this.InitializeComponent();
            this.DataContext = this;
            sqlkapcs = DBClient;
            m_EgyebPars = new ObservableCollection<EditableEgyebvaltRecord>();
            m_Ev = Ev;
            m_InEditMode = false;
            LoadDataToGrid(null);
            Loaded += Wind_egyebpar_Loaded;
        }

        private void Wind_egyebpar_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is shown again, so the handler removes itself
            // to keep the view handlers from being attached twice.
            Loaded -= Wind_egyebpar_Loaded;
            EgyebParRecords.CurrentChanging += EgyebParRecords_CurrentChanging;
            EgyebParRecords.CurrentChanged += EgyebParRecords_CurrentChanged;
            SetSorokSzama();
        }
        /// <summary>
        /// While editing, and not searching, the new current record gets its focus flag, and
        /// Refresh redraws the rows so the flag is applied.
        /// </summary>
        private void EgyebParRecords_CurrentChanged(object sender, EventArgs e)
        {
            if (EgyebParRecords.CurrentItem != null)
            {
                EditableEgyebvaltRecord tmp = (EditableEgyebvaltRecord)EgyebParRecords.CurrentItem;
                if (m_InEditMode && !m_Keres)
                {
                    tmp.ErtekIsFocused = true;
                    EgyebParRecords.Refresh();
                }
            }
        }
        /// <summary>
        /// Clears the focus flag on the record being left, so that only the current record holds
        /// it.
        /// </summary>
        private void EgyebParRecords_CurrentChanging(object sender, CurrentChangingEventArgs e)
        {
            if (EgyebParRecords.CurrentItem != null)
            {
                EditableEgyebvaltRecord tmp = (EditableEgyebvaltRecord)EgyebParRecords.CurrentItem;
                tmp.ErtekIsFocused = false;
            }
        }

        public ICollectionView EgyebParRecords
        {
            get { return m_EgyebParsView; }
            set
            {
                m_EgyebParsView = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EgyebParRecords"));
            }
        }

        /// <summary>
        /// Rename, delete and edit need the right from prgvar.IsPelnevexas, no edit in progress and
        /// at least one row. This value is only raised again when InEditMode changes, so adding or
        /// deleting rows alone does not re-enable it.
        /// </summary>
        public bool Karbantarthat
        {
            get
            {
                return (prgvar.IsPelnevexas && !m_InEditMode && m_EgyebPars.Count > 0);
            }
        }

        /// <summary>
        /// Adding needs the right and no edit in progress; unlike Karbantarthat it needs no rows,
        /// so the first entry can be added to an empty list.
        /// </summary>
        public bool Felvehet
        {
            get
            {
                return (prgvar.IsPelnevexas && !m_InEditMode);
            }
        }

        /// <summary>
        /// The right alone, independent of edit mode.
        /// </summary>
        public bool Pelnevexas
        {
            get
            {
                return (prgvar.IsPelnevexas);
            }
        }
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            // Copies the mode onto every record so the rows can switch between display and edit,
            // and also raises Karbantarthat and Felvehet because both depend on it.
            set
            {
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                foreach (EditableEgyebvaltRecord egypar in EgyebParRecords)
                {
                    egypar.InEditMode = value;
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("InEditMode"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Karbantarthat"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Felvehet"));
            }
        }

        /// <summary>
        /// Rebuilds the list from the provider and restores the current row by matching ValtNev,
        /// not object identity, because every record is a new object after a reload; a null aktrec
        /// or a name that no longer exists selects the first row.
        /// </summary>
        private void LoadDataToGrid(EditableEgyebvaltRecord aktrec)
        {
            m_EgyebPars.Clear();
            EgyebValt lekertXMl = sqlkapcs.GetEgyebParForEv(m_Ev);
            // A missing year record or a blank XML string leaves the list empty instead of
            // failing.
            if (lekertXMl != null && !string.IsNullOrWhiteSpace(lekertXMl.valtozok))
            {
                List<EgyebValtAdat> egyebvaltAd = sqlkapcs.EgyebValtParameterXmlbol(lekertXMl.valtozok);
                foreach (var adat in egyebvaltAd)
                {
                    // Módosítható rekord létrehozása
                    EditableEgyebvaltRecord editablerecord = new EditableEgyebvaltRecord(sqlkapcs, adat, m_Ev);
                    // New wrappers take the current mode, so a reload during editing keeps the
                    // rows editable.
                    editablerecord.InEditMode = m_InEditMode;
                    m_EgyebPars.Add(editablerecord);
                }
            }
            // GetDefaultView returns the same view for the same collection; the assignment is
            // still made because the setter raises PropertyChanged.
            EgyebParRecords = CollectionViewSource.GetDefaultView(m_EgyebPars);
            EgyebParRecords.Refresh();
            // Sorting is applied again on every load, before the current row is chosen.
            SetOrder();
            if (aktrec == null) EgyebParRecords.MoveCurrentToFirst();
            else
            {
                bool kivvan = false;
                foreach (var rec in EgyebParRecords)
                {
                    if (((EditableEgyebvaltRecord)rec).ValtNev == aktrec.ValtNev)
                    {
                        EgyebParRecords.MoveCurrentTo(rec);
                        kivvan = true;
                        break;
                    }
                }
                if (!kivvan) EgyebParRecords.MoveCurrentToFirst();
            }
            // Sets the value-field focus flag on the restored row while editing outside the search
            // box, the same rule the CurrentChanged handler applies.
            if (m_InEditMode && !m_Keres)
            {
                if (EgyebParRecords.CurrentItem != null)
                {
                    EditableEgyebvaltRecord tmp = (EditableEgyebvaltRecord)EgyebParRecords.CurrentItem;
                    tmp.ErtekIsFocused = true;
                    EgyebParRecords.Refresh();
                }
            }
            if (EgyebParRecords.CurrentItem != null) EgyebParamListDataGrid.ScrollIntoView(EgyebParRecords.CurrentItem);
        }

        /// <summary>
        /// Reloads from the provider and keeps the current row by name; in-memory values that have
        /// not been saved are replaced.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableEgyebvaltRecord aktrec = (EditableEgyebvaltRecord)m_EgyebParsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }
        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            set
            {
                // The setter raises KeresSzoveg as well, because the search label follows the sort
                // mode; the view is re-sorted only when SetOrder runs.
                m_Sorrend = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Sorrend"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KeresSzoveg"));
            }
        }
        /// <summary>
        /// Choices for the sort combo; each Kod is an m_Sorrend value handled by SetOrder,
        /// KeresSzoveg and the search.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
          new KodTablaClass(){Kod = (short)0, Nev = "Leírás szerinti sorrend"},
          new KodTablaClass(){Kod = (short)1, Nev = "Paraméter név szerinti sorrend"}
        };

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return m_Sorrendek;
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
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Keresett"));
            }
        }

        public string KeresSzoveg
        {
            // The label follows the sort field, so the search always matches on the column the
            // rows are sorted by; any other Sorrend value gives an empty label.
            get {
                switch(m_Sorrend)
                {
                    case 0: return "Keresés a paraméter leírására";
                    case 1: return "Keresés a paraméter nevére";
                }
                return "";
            }
        }
        private void SetSorokSzama()
        {
            // Takes the first ScrollViewer inside the grid. If none is found yet, the previous
            // value is kept, which is 0 at first.
            ScrollViewer itemsHost = VisualTreeHelpers.FindChild<ScrollViewer>(EgyebParamListDataGrid);


            if (itemsHost != null)
            {
                m_SorokSzamaGridben = itemsHost.ViewportHeight;
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Makes current the first row, in sorted order, whose sort field starts with the typed
        /// text, ignoring case through ToUpper. Example: "ad" against "Adó" takes Substring(0,
        /// Min(2, 3)), which is "Ad", and "AD" equals "AD", so that row becomes current. A field
        /// shorter than the text is compared whole, so "A" never matches "ab". Empty text or no
        /// match leaves the current row unchanged.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            String aktText = ((TextBox)sender).Text;
            if (aktText != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (var rec in EgyebParRecords)
                        {
                            if (((EditableEgyebvaltRecord)rec).ValtLeir.Substring(0, Math.Min(aktText.Length, ((EditableEgyebvaltRecord)rec).ValtLeir.Length)).ToUpper() == aktText.ToUpper())
                            {
                                EgyebParRecords.MoveCurrentTo(rec);
                                EgyebParamListDataGrid.ScrollIntoView(EgyebParamListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (var rec in EgyebParRecords)
                        {
                            if (((EditableEgyebvaltRecord)rec).ValtNev.Substring(0, Math.Min(aktText.Length, ((EditableEgyebvaltRecord)rec).ValtNev.Length)).ToUpper() == aktText.ToUpper())
                            {
                                EgyebParRecords.MoveCurrentTo(rec);
                                EgyebParamListDataGrid.ScrollIntoView(EgyebParamListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }

            }
        }

        private void SetOrder()
        {
            // Clears the old sort before adding the new one so that only one sort key is active;
            // any other Sorrend value leaves the existing sort in place. The current row is then
            // scrolled into view, because re-sorting can move it.
            switch (m_Sorrend)
            {
                case 0:
                    EgyebParRecords.SortDescriptions.Clear();
                    EgyebParRecords.SortDescriptions.Add(new SortDescription("ValtLeir", ListSortDirection.Ascending));
                    break;
                case 1:
                    EgyebParRecords.SortDescriptions.Clear();
                    EgyebParRecords.SortDescriptions.Add(new SortDescription("ValtNev", ListSortDirection.Ascending));
                    break;
            }
            if (EgyebParRecords.CurrentItem != null) EgyebParamListDataGrid.ScrollIntoView(EgyebParRecords.CurrentItem);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Saves and then leaves edit mode; the save result is not returned here, so edit mode
            // ends whether or not the save succeeded.
            EgyebValtokTarol("tárolása");
            InEditMode = false;
        }

        /// <summary>
        /// valaszt is 1 when the provider reports a stored set for the year and 0 otherwise, and it
        /// is passed to EgyebvaltMuv with the data. Records are collected in view order, so the
        /// stored XML follows the current sort. muvnev is inserted into the success or error
        /// message, and on failure the provider's text from ment_hiba is shown below it. The list
        /// is not reloaded afterwards.
        /// </summary>
        private void EgyebValtokTarol(string muvnev)
        {
            short valaszt = 0;
            if (sqlkapcs.EgyebValtExists(m_Ev))
            {
                valaszt = 1;
            }
            EgyebValt tarolEgyeb = new EgyebValt();
            tarolEgyeb.ev = (short)m_Ev;
            List<EgyebValtAdat> egyvaltad = new List<EgyebValtAdat>();
            foreach (var rec in EgyebParRecords)
            {
                egyvaltad.Add(((EditableEgyebvaltRecord)rec).Record);
            }
            tarolEgyeb.valtozok = sqlkapcs.EgyebvaltParameterXmlbe(egyvaltad);
            string ment_hiba = string.Empty;
            if (sqlkapcs.EgyebvaltMuv(tarolEgyeb, valaszt, ref ment_hiba))
            {
                MessageBox.Show("Az adatok " + muvnev + " sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok " + muvnev + " közben!" + Environment.NewLine + ment_hiba,
                    "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Discards in-memory edits by reloading from the provider, keeping the current row by
            // name. The reload runs while still in edit mode, so the new records start out
            // editable; setting InEditMode false afterwards switches them all back through the
            // setter's loop.
            EditableEgyebvaltRecord aktrec = (EditableEgyebvaltRecord)EgyebParRecords.CurrentItem;
            LoadDataToGrid(aktrec);
            InEditMode = false;
        }

        private void NumericTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only in edit mode do keys that would move the caret or focus inside a value box move
            // the current record instead; Handled stops the box from also acting on the key. Left
            // and Right return without Handled, so they still move the caret, and all other keys
            // reach the box unchanged.
            if (m_InEditMode)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        if (!EgyebParRecords.IsCurrentBeforeFirst)
                        {
                            EgyebParRecords.MoveCurrentToPrevious();
                            if (EgyebParamListDataGrid.SelectedItem != null) EgyebParamListDataGrid.ScrollIntoView(EgyebParamListDataGrid.SelectedItem);
                        }
                        e.Handled = true;
                        break;
                    // Return acts like Down, so confirming a value steps to the next row.
                    case Key.Return:
                    case Key.Down:
                        if (!EgyebParRecords.IsCurrentAfterLast)
                        {
                            EgyebParRecords.MoveCurrentToNext();
                            if (EgyebParamListDataGrid.SelectedItem != null) EgyebParamListDataGrid.ScrollIntoView(EgyebParamListDataGrid.SelectedItem);
                        }
                        e.Handled = true;
                        break;
                    case Key.Home:
                        EgyebParRecords.MoveCurrentToFirst();
                        if (EgyebParamListDataGrid.SelectedItem != null) EgyebParamListDataGrid.ScrollIntoView(EgyebParamListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.End:
                        EgyebParRecords.MoveCurrentToLast();
                        if (EgyebParamListDataGrid.SelectedItem != null) EgyebParamListDataGrid.ScrollIntoView(EgyebParamListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.Tab:
                        // Tab steps forward, and steps back while the left Shift key is held;
                        // Handled stops the normal focus navigation from also running.
                        if (Keyboard.IsKeyDown(Key.LeftShift))
                        {
                            if (!EgyebParRecords.IsCurrentBeforeFirst)
                            {
                                EgyebParRecords.MoveCurrentToPrevious();
                                if (EgyebParamListDataGrid.SelectedItem != null) EgyebParamListDataGrid.ScrollIntoView(EgyebParamListDataGrid.SelectedItem);
                            }
                        }
                        else
                        {
                            if (!EgyebParRecords.IsCurrentAfterLast)
                            {
                                EgyebParRecords.MoveCurrentToNext();
                                if (EgyebParamListDataGrid.SelectedItem != null) EgyebParamListDataGrid.ScrollIntoView(EgyebParamListDataGrid.SelectedItem);
                            }
                        }
                        e.Handled = true;
                        break;
                    case Key.PageUp:
                        // Example: position 25 with a 10-row viewport goes to 15, and position 3
                        // goes to Max(0, -7) = 0. Convert.ToInt32 rounds a fractional viewport
                        // height to the nearest whole number.
                        int elem1 = Math.Max(0, Convert.ToInt32(EgyebParRecords.CurrentPosition - m_SorokSzamaGridben));
                        EgyebParRecords.MoveCurrentToPosition(elem1);
                        if (EgyebParamListDataGrid.SelectedItem != null) EgyebParamListDataGrid.ScrollIntoView(EgyebParamListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.PageDown:
                        // The result is clamped to the last index: with 12 rows, position 8 and a
                        // 10-row viewport, Min(11, 18) gives 11.
                        int elem = Math.Min(m_EgyebPars.Count() - 1, Convert.ToInt32(EgyebParRecords.CurrentPosition + m_SorokSzamaGridben));
                        EgyebParRecords.MoveCurrentToPosition(elem);
                        if (EgyebParamListDataGrid.SelectedItem != null) EgyebParamListDataGrid.ScrollIntoView(EgyebParamListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.Left:
                        return;
                    case Key.Right:
                        return;
                }
            }
        }
        private void KeresTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Entering the search box suppresses the focus flag while the search moves the current
            // row.
            m_Keres = true;
        }

        private void KeresTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            m_Keres = false;
        }

        /// <summary>
        /// The button is enabled only when Karbantarthat is true, which requires rows, but the
        /// current item can still be missing.
        /// </summary>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            // InEditMode makes every row editable first. The current record then gets its focus
            // flag directly, because the current row does not change here and CurrentChanged would
            // not set it.
            InEditMode = true;
            EditableEgyebvaltRecord aktrec = EgyebParRecords.CurrentItem as EditableEgyebvaltRecord;
            if (aktrec != null) aktrec.ErtekIsFocused = true;
        }

        private void ButtonUj_Click(object sender, RoutedEventArgs e)
        {
            // Opens the modal popup on a fresh record for m_Ev marked as new. The result is
            // handled in EgyebParPopup_Closed, which is attached before ShowDialog so that it runs
            // when the dialog closes.
            EgyebParPopup egyebparpopup = new EgyebParPopup(sqlkapcs, new EditableEgyebvaltRecord(sqlkapcs, m_Ev));
            egyebparpopup.Owner = Window.GetWindow(this);
            egyebparpopup.WindowTitle = "Új paraméter";
            egyebparpopup.EgyebParRecord.UjPar = true;
            egyebparpopup.Closed += EgyebParPopup_Closed;
            egyebparpopup.ShowDialog();
        }
        private void ButtonNevModi_Click(object sender, RoutedEventArgs e)
        {
            // The current record itself is passed to the popup with UjPar false; when there is no
            // current row, nothing opens.
            if (EgyebParRecords.CurrentItem == null) return;
            EgyebParPopup egyebparpopup = new EgyebParPopup(sqlkapcs, (EditableEgyebvaltRecord)EgyebParRecords.CurrentItem);
            egyebparpopup.Owner = Window.GetWindow(this);
            egyebparpopup.WindowTitle = "Paraméter módosítása";
            egyebparpopup.EgyebParRecord.UjPar = false;
            egyebparpopup.Closed += EgyebParPopup_Closed;
            egyebparpopup.ShowDialog();
        }

        private void EgyebParPopup_Closed(object sender, EventArgs e)
        {
            EgyebParPopup egyebparpopup = sender as EgyebParPopup;
            if (egyebparpopup != null)
            {
                // Detaches itself so the closed popup keeps no reference to this control.
                egyebparpopup.Closed -= EgyebParPopup_Closed;
                // Only an accepted dialog has an effect. A new entry is wrapped in a fresh record
                // built from the popup's Record, added and made current; an existing entry only
                // refreshes the view, so that re-sorting picks up its changed fields. Both cases
                // then save the whole list, while cancelling leaves the list and the store
                // untouched.
                if ((egyebparpopup.DialogResult.HasValue) && (egyebparpopup.DialogResult.Value))
                {
                    if (egyebparpopup.EgyebParRecord.UjPar)
                    {
                        EditableEgyebvaltRecord editablerecord = new EditableEgyebvaltRecord(sqlkapcs, egyebparpopup.EgyebParRecord.Record, m_Ev);
                        m_EgyebPars.Add(editablerecord);
                        EgyebParRecords.MoveCurrentTo(editablerecord);
                    }
                    else
                    {
                        EgyebParRecords.Refresh();
                    }
                    EgyebValtokTarol("tárolása");
                }
            }
        }
        private void ButtonTorol_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Amennyiben a paraméter szerepel valamely képletben, a képlet nem lesz kiértékelhető." + Environment.NewLine +
                "Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // After the user confirms with OK, the current record is removed and the remaining
                // list is saved as a whole.
                EditableEgyebvaltRecord aktrec = (EditableEgyebvaltRecord)EgyebParRecords.CurrentItem;
                m_EgyebPars.Remove(aktrec);
                EgyebValtokTarol("törlése");
            }
        }

        private void EgyebParamListDataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A resize changes the viewport height, so the page size used by PageUp and PageDown
            // is measured again.
            SetSorokSzama();
        }
    }
}
