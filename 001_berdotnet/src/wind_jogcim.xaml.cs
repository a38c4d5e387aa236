/*
 * A WPF user control for maintaining a year's records in two linked grids: a list of
 * EditableJogcimRecord items and a list of EditableAlkmodRecord items. Each list lives in an
 * ObservableCollection and is shown through its default collection view, which supplies the
 * sorting, the name filter and the current item. Selecting rows, switching tabs or pressing
 * buttons sets shared state (m_AktJogcim, m_AktAlkmod, m_Edital, m_SelectedTab), and
 * EditAblakHozzaAd then rebuilds the edit panel of the active tab from that state. Dragging a row
 * computes a new JogSorrend as the midpoint of its neighbours and saves it through dbclient. Every
 * reload detaches the grids' SelectionChanged handlers first and reattaches them afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using berdotnet;
using BerKifejezesKiertekelo;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_jogcim.xaml
    /// </summary>
    public partial class wind_jogcim : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Backing store for the left grid, refilled from the database by LoadDataToGrid. Order,
        /// filter and current item live in m_JogcimsView rather than in the collection itself.
        /// </summary>
        ObservableCollection<EditableJogcimRecord> m_Jogcims;
        ObservableCollection<EditableAlkmodRecord> m_Alkmods;
        /// <summary>
        /// Choices for the order combo box. The Kod values 0, 1 and 2 are the cases handled by
        /// SetOrder, KeresTextBox_TextChanged and KeresSzoveg.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass> {
                new KodTablaClass { Kod = 0, Nev = "Rögzítési sorrend" },
                new KodTablaClass { Kod = 1, Nev = "Jogcímkód"},
                new KodTablaClass { Kod = 2, Nev= "Megnevezés"}
        };


        public event PropertyChangedEventHandler PropertyChanged;

        ICollectionView m_JogcimsView = null;
        ICollectionView m_AlkmodsView = null;
        /// <summary>
        /// When true, LoadDataToGrid lists only the records assigned to the current alkmod.
        /// </summary>
        bool m_CsakHozzarendelt = false;

        berdataprovider dbclient = null;
        
        short m_Sorrend = 0;
        string m_Keresett = string.Empty;
        /// <summary>
        /// Year passed to every database query in this control, starting at the program's current
        /// period.
        /// </summary>
        short m_Ev = prgvar.Aktidoszak_id;
        bool m_Hozzarendelt = false;
        /// <summary>
        /// The record whose details the panels show, kept in step with the grid's current item. It
        /// is also the anchor that a new record's JogSorrend is computed from.
        /// </summary>
        EditableJogcimRecord m_AktJogcim = null;
        EditableAlkmodRecord m_AktAlkmod = null;
        /// <summary>
        /// Holds the colours and font size a row had before the selection highlight was applied, so
        /// the next selection change can restore them on the row with the same JogcimKod.
        /// </summary>
        EditableJogcimRecord m_ElozoKivalJogcim = null;
        /// <summary>
        /// Index of the active detail tab: 0 basic data, 1 parameter, 2 group, 3 notes. These are
        /// the cases handled in EditAblakHozzaAd.
        /// </summary>
        int m_SelectedTab = 0;
        
        bool m_Modosithat = false;
        bool m_Edital = false;
        /// <summary>
        /// Set by UjJogcimButton_Click when the user asks for the new record to go before the first
        /// row. EditAblakHozzaAd reads it to choose the neighbour used for the new JogSorrend.
        /// </summary>
        bool m_Eleszur = false;
        BerKifejezesParameter m_BerPar = null;
        KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;
        /// <summary>
        /// Per-record note counts for the year, loaded only when prgvar.IsPelnevexas is set, and
        /// read by MegjegyzesFejSzoveg.
        /// </summary>
        List<JogcimMegjegyzesDb> megjegyzesdb = new List<JogcimMegjegyzesDb>();
        public wind_jogcim(berdataprovider DBClient)
        {
            InitializeComponent();
            // The XAML bindings resolve against this control's own properties, for example
            // JogcimRecords, Sorrend and Edital.
            DataContext = this;
            dbclient = DBClient;
            // One shared parameter object backs all three interpreters registered below. The
            // evaluator therefore sees a single date window and one set of global variables.
            m_BerPar = new BerKifejezesParameter(dbclient);
            m_KifKiert = new KifejezesKiertekeloLib.KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerFunkcioErtelmezo(this.m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerNevErtelmezo(this.m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerOtherTokenErtelmezo(this.m_BerPar));
            // The calculation dates are set to the first and last day of January of the current
            // period's year before GlobalisValtozoTolt runs, so the globals are loaded for that
            // window.
            m_BerPar.Szamfejtdat = new DateTime(prgvar.Aktidoszak_id, 1, 31);
            m_BerPar.Datumtol = new DateTime(prgvar.Aktidoszak_id, 1, 1);
            m_BerPar.Datumig = new DateTime(prgvar.Aktidoszak_id, 1, 31);
            m_BerPar.GlobalisValtozoTolt();
            m_Jogcims = new ObservableCollection<EditableJogcimRecord>();
            m_Alkmods = new ObservableCollection<EditableAlkmodRecord>();
            // Placeholder records are created here so that the handlers and EditAblakHozzaAd never
            // meet a null before the first real selection.
            m_AktJogcim = new EditableJogcimRecord(this.dbclient, this.m_KifKiert);
            m_AktAlkmod = new EditableAlkmodRecord(this.dbclient);
            m_ElozoKivalJogcim = new EditableJogcimRecord(this.dbclient, this.m_KifKiert);

            // The alkmod list is loaded first, because LoadDataToGrid reads
            // AlkmodRecords.CurrentItem when m_CsakHozzarendelt is on. Passing null selects the
            // first row of each list.
            LoadAlkmodDataToGrid(null);
            LoadDataToGrid(null);
            JogcimListDataGrid.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(JogcimListDataGrid_PreviewMouseLeftButtonDown);
            JogcimListDataGrid.Drop += new System.Windows.DragEventHandler(JogcimListDataGrid_Drop);
            JogcimListDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(JogcimListDataGrid_SelectionChanged);
            AlkmodListDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(AlkmodListDataGrid_SelectionChanged);
            // The note lookups are static on EditableJogcimMegjegyzesRecord, so they are filled
            // once here and only when the note feature is switched on.
            if (prgvar.IsPelnevexas)
            {
                EditableJogcimMegjegyzesRecord.Modositok = dbclient.GetMegjegyzesModositokInKodtabla();
                EditableJogcimMegjegyzesRecord.Statuszok = dbclient.GetMegjegyzesStatuszokInKodtabla(); ;

            }
            
        }


        /// <summary>
        /// Hit test for one row. The bounds are in the target's own coordinates, and pos
        /// (e.GetPosition of a mouse or drag event) returns the mouse position relative to that
        /// same element. A null row, which is not realized, counts as a miss.
        /// </summary>
        bool IsTheMouseOnTargetRow(Visual theTarget, GetDragDropPosition pos)
        {
            if (theTarget != null)
            {
                Rect posBounds = VisualTreeHelper.GetDescendantBounds(theTarget);
                Point theMousePos = pos((IInputElement)theTarget);
                return posBounds.Contains(theMousePos);
            }
            return false;
        }

        /// <summary>
        /// Returns null while the grid is still generating containers. ContainerFromIndex also
        /// gives null for rows that are not realized, and those never match the hit test.
        /// </summary>
        private DataGridRow GetDataGridRowItem(int index)
        {
            if (JogcimListDataGrid.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return null;
            return JogcimListDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }
        /// <summary>
        /// Scans rows from the top and returns the first index whose bounds contain the mouse, or
        /// -1 when the mouse is over no row, for example over the header or below the last row.
        /// </summary>
        private int GetDataGridItemCurrentRowIndex(GetDragDropPosition pos)
        {
            int curIndex = -1;
            for (int i = 0; i < JogcimListDataGrid.Items.Count; i++)
            {
                DataGridRow itm = GetDataGridRowItem(i);
                if (IsTheMouseOnTargetRow(itm, pos))
                {
                    curIndex = i;
                    break;
                }
            }
            return curIndex;
        }
        /// <summary>
        /// The row index where the mouse went down, shared with JogcimListDataGrid_Drop as the drag
        /// source. A value of -1 means no row was under the mouse.
        /// </summary>
        int prevRowIndex = -1;
        private void JogcimListDataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The row is selected by hand before the drag, because the preview handler runs before
            // the grid's own click handling.
            prevRowIndex = GetDataGridItemCurrentRowIndex(e.GetPosition);
            if (prevRowIndex < 0) return;
            JogcimListDataGrid.SelectedIndex = prevRowIndex;
            EditableJogcimRecord selectedJogcim = JogcimListDataGrid.Items[prevRowIndex] as EditableJogcimRecord;
            if (selectedJogcim == null)
                return;
            DragDropEffects dragdropeffects = DragDropEffects.Move;
            // DragDrop.DoDragDrop blocks until the drop ends, so JogcimListDataGrid_Drop runs
            // inside this call while prevRowIndex still holds the source row. The row is selected
            // again only when the drop was accepted.
            if (DragDrop.DoDragDrop(JogcimListDataGrid, selectedJogcim, dragdropeffects)
                                != DragDropEffects.None)
            {
                JogcimListDataGrid.SelectedItem = selectedJogcim;
            }
        }

        private void JogcimListDataGrid_Drop(object sender, DragEventArgs e)
        {
            // Ignores drops when the drag did not start on a row, when the mouse is over no row,
            // and when the row is dropped onto itself.
            if (prevRowIndex < 0)
                return;
            int currentRowIndex = GetDataGridItemCurrentRowIndex(e.GetPosition);
            
            if (currentRowIndex < 0 || currentRowIndex == prevRowIndex)
                return;

            // Positions here are view positions, so the dragged record and its neighbours are read
            // in the order the grid shows. Moving the view's current item is how each neighbour is
            // reached.
            m_JogcimsView.MoveCurrentToPosition(prevRowIndex);
            EditableJogcimRecord selectedJogcim = (EditableJogcimRecord)m_JogcimsView.CurrentItem;
            decimal current_srend;
            current_srend = 0;
            decimal w_srend;
            w_srend = 0;
            // Dropped on the first row: the other bound is 0, so the new key is half of the first
            // row's key, for example (0 + 1000) / 2 = 500.
            if (currentRowIndex == 0)
            {
                w_srend = 0;
            }
            else
            {
                // Dragged downward, the row goes after the target, so the row below the target is
                // the other neighbour. After the last row, 1000 is added as a gap.
                int szomszed = currentRowIndex > prevRowIndex ? currentRowIndex + 1 : currentRowIndex - 1;
                if (szomszed < JogcimListDataGrid.Items.Count)
                {
                    m_JogcimsView.MoveCurrentToPosition(szomszed);
                    w_srend = ((EditableJogcimRecord)m_JogcimsView.CurrentItem).JogSorrend;
                }
                else
                {
                    m_JogcimsView.MoveCurrentToPosition(currentRowIndex);
                    w_srend = ((EditableJogcimRecord)m_JogcimsView.CurrentItem).JogSorrend + 1000;
                }
            }
            // The target row's key is the second bound. Example with keys 1000, 2000, 3000 and
            // 4000: dragging row 0 onto row 2 uses the neighbour at 3, giving (4000 + 3000) / 2 =
            // 3500. Dragging row 3 onto row 1 uses the neighbour at 0, giving (1000 + 2000) / 2 =
            // 1500.
            m_JogcimsView.MoveCurrentToPosition(currentRowIndex);
            current_srend = ((EditableJogcimRecord)m_JogcimsView.CurrentItem).JogSorrend;
            // Removed before the new key is saved. If the save fails, the old key and place come
            // back and the error is shown.
            decimal regiSorrend = selectedJogcim.JogSorrend;
            // The old position is captured before Remove so that a failed save can put the record
            // back exactly where it was.
            int regiHely = m_Jogcims.IndexOf(selectedJogcim);
            m_Jogcims.Remove(selectedJogcim);
            
            // The decimal midpoint places the record between its neighbours without renumbering
            // the other rows. Repeated halving keeps producing distinct values, such as 3500, then
            // 3250.
            selectedJogcim.JogSorrend = (w_srend + current_srend)/2;
            string hibauzi = string.Empty;
            // Operation code 1 stores the changed record. TorolButton_Click uses the same call
            // with 2.
            if (dbclient.JogcimMuv(selectedJogcim.Record, 1, ref hibauzi))
            {
                m_Jogcims.Insert(currentRowIndex, selectedJogcim);
                m_JogcimsView.MoveCurrentTo(selectedJogcim);
            }
            else
            {
                selectedJogcim.JogSorrend = regiSorrend;
                m_Jogcims.Insert(regiHely, selectedJogcim);
                m_JogcimsView.MoveCurrentTo(selectedJogcim);
                MessageBox.Show("Hiba történt a tárolás közben!" + Environment.NewLine + hibauzi, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void JogcimListDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Restores the previously highlighted row by matching JogcimKod, not by reference,
            // because reloads replace the record instances.
            if (m_ElozoKivalJogcim != null)
                foreach (EditableJogcimRecord jog in JogcimRecords)
                    if (jog.JogcimKod == m_ElozoKivalJogcim.JogcimKod)
                    {
                        jog.Megjelenites.BackColor = m_ElozoKivalJogcim.Megjelenites.BackColor;
                        jog.Megjelenites.FontColor = m_ElozoKivalJogcim.Megjelenites.FontColor;
                        jog.Megjelenites.FontSize = m_ElozoKivalJogcim.Megjelenites.FontSize;
                        break;
                    }
            // Snapshots the new current row's look into a fresh m_ElozoKivalJogcim, then
            // highlights the row: menu highlight background, white text and font size plus 2. For
            // example, 12 becomes 14, and the next selection restores 12.
            if ((EditableJogcimRecord)JogcimRecords.CurrentItem != null)
            {
                m_AktJogcim = (EditableJogcimRecord)JogcimRecords.CurrentItem;
                m_ElozoKivalJogcim = new EditableJogcimRecord(this.dbclient, this.m_KifKiert);
                m_ElozoKivalJogcim.JogcimKod = ((EditableJogcimRecord)JogcimRecords.CurrentItem).JogcimKod;
                m_ElozoKivalJogcim.Megjelenites.BackColor = ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.BackColor;
                m_ElozoKivalJogcim.Megjelenites.FontColor = ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.FontColor;
                m_ElozoKivalJogcim.Megjelenites.FontSize = ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.FontSize;
                ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.BackColor = System.Windows.SystemColors.MenuHighlightBrush;
                ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.FontColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.FontSize = ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.FontSize + 2;
                // Both branches rebuild the active tab's panel, so it follows the new current
                // record or shows the placeholder state.
                EditAblakHozzaAd(false);
            }
            else
            {
                EditAblakHozzaAd(false);
            }
            // Torolheto depends on the current item's JogHasznalt, and the note header depends on
            // m_AktJogcim, so both bindings are refreshed after every selection.
            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
            PropertyChanged(this, new PropertyChangedEventArgs("MegjegyzesFejSzoveg"));
        }

        private void UjJogcimButton_Click(object sender, RoutedEventArgs e)
        {
            // Reset first so that an earlier answer is never reused. The question is asked only
            // when the first row is current, because that is the only place where inserting before
            // differs from inserting after.
            m_Eleszur = false;
            if (m_JogcimsView.CurrentPosition == 0)
            {
                if (MessageBox.Show("Jogcím elé szúrjam be?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK) m_Eleszur = true;
            }
            // Edit mode is set before the panel is built, because EditAblakHozzaAd copies m_Edital
            // into the record's InEditMode.
            Edital = true;
            EditAblakHozzaAd(true);
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            Edital = true;
            EditAblakHozzaAd(false);
        }
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableJogcimRecord ujrec;
            ujrec = (EditableJogcimRecord)JogcimRecords.CurrentItem;
            List<string> retVal = new List<string>();
            // Deletion is refused when the record is used in any parameter set. The list of those
            // uses comes back in retVal and is shown in a non-modal window.
            if (dbclient.JogcimIsInAnyPar(m_Ev, ujrec.JogcimKod, ref retVal))
            {
                HibauzWindow ablak = new HibauzWindow();
                ablak.Owner = Window.GetWindow(this);
                ablak.WindowTitle = "A " + ujrec.JogcimKod + " jogcím nem törölhető mert szerepel a következő paraméterezésekben";
                ablak.Hibauzenetek = retVal;
                ablak.Show();
                return;
            }
            if (MessageBox.Show("Biztosan törölni szeretné a  jogcímet?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string sRetval = string.Empty;
                // Operation code 2 deletes. The local list is updated only after the database call
                // succeeds.
                if (dbclient.JogcimMuv(ujrec.Record, 2, ref sRetval))
                {
                    MessageBox.Show("A jogcím törlése sikeresen megtörtént.");
                    m_Jogcims.Remove(ujrec);
                    EditAblakHozzaAd(false);
                }
                else
                {
                    MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + sRetval, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            SetOrder();
        }
        /// <summary>
        /// Replaces the view's single sort key according to m_Sorrend. A value outside 0 to 2
        /// leaves the previous sort in place.
        /// </summary>
        private void SetOrder()
        {
            
                
            switch (m_Sorrend)
            {
                case 0:
                    this.JogcimRecords.SortDescriptions.Clear();
                    this.JogcimRecords.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
                    break;
                case 1:
                    this.JogcimRecords.SortDescriptions.Clear();
                    this.JogcimRecords.SortDescriptions.Add(new SortDescription("JogcimKod", ListSortDirection.Ascending));
                    break;

                case 2:
                    this.JogcimRecords.SortDescriptions.Clear();
                    this.JogcimRecords.SortDescriptions.Add(new SortDescription("JogMegnev", ListSortDirection.Ascending));
                    break;
            }
            
        }
        /// <summary>
        /// Empty text does nothing, so a filter set earlier in mode 2 stays until the next
        /// non-empty entry.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            string keresur;
            keresur = (sender as TextBox).Text;
            if (keresur != "")
            {
                EditableJogcimRecord jog = (EditableJogcimRecord)JogcimRecords.CurrentItem;
                bool tal = false;
                switch (m_Sorrend)
                {
                    case 0:
                    case 1:
                        // Case-insensitive prefix match on JogcimKod. The record key is cut to the
                        // typed length, so typing "ab1" matches "AB12". Text longer than the key
                        // compares the whole key with the longer text and never matches.
                        foreach (EditableJogcimRecord jogcim in JogcimRecords)
                            if (jogcim.JogcimKod.Substring(0, Math.Min(keresur.Length, jogcim.JogcimKod.Length)).ToUpper() == keresur.ToUpper())
                            {
                                this.JogcimRecords.MoveCurrentTo(jogcim);
                                JogcimListDataGrid.ScrollIntoView(JogcimListDataGrid.SelectedItem);
                                tal = true;
                                break;
                            }
                        break;
                    case 2:
                        SetFilter();
                        tal = true;
                        break;
                }
                // With no match, the selection returns to the record that was current before the
                // search.
                if (!tal)
                {
                    this.JogcimRecords.MoveCurrentTo(jog);
                    JogcimListDataGrid.ScrollIntoView(JogcimListDataGrid.SelectedItem);
                }
            }
        }
        /// <summary>
        /// Clearing the filter first makes the assignment a real change, so the view checks every
        /// item against the current search text again.
        /// </summary>
        void SetFilter()
        {

            JogcimRecords.Filter = null;
            JogcimRecords.Filter = NevreSzurtFilterRecords;

        }

        /// <summary>
        /// In mode 2, a record passes only if its JogMegnev contains every non-blank word of the
        /// search box, compared in lower case. "bonus year" matches "Year-end bonus", while "bonus
        /// month" fails on "month". In the other modes every record passes.
        /// </summary>
        private bool NevreSzur(object obj)
        {

            EditableJogcimRecord rec = obj as EditableJogcimRecord;
            bool Ok = true;
            if (m_Sorrend == 2)
            {
                string szoveg = KeresTextBox.Text;
                if (string.IsNullOrWhiteSpace(szoveg))
                {
                    return true;
                }
                // Splitting on single spaces produces empty entries for repeated spaces, and the
                // blank check below skips them.
                string[] szavak = szoveg.Split(' ');
                Ok = false;
                string vizsgaltszo = rec.JogMegnev.ToLower();
                foreach (string aktszo in szavak)
                {
                    if (!string.IsNullOrWhiteSpace(aktszo))
                    {
                        if (vizsgaltszo.IndexOf(aktszo.AllTrim().ToLower()) != -1) {
                            Ok = true;
                        }
                        else {
                            Ok = false;
                            break;
                        }
                    }
                }

            }
            return Ok;
        }

        /// <summary>
        /// Wrapper used as the view's Filter predicate, currently delegating to NevreSzur alone.
        /// </summary>
        private bool NevreSzurtFilterRecords(object obj)
        {

            EditableJogcimRecord rec = obj as EditableJogcimRecord;
            bool Ok = true;

            if (Ok)
            {
                Ok = NevreSzur(obj);
            }

            return Ok;
        }
        public bool Pelnevexas
        {
            get {
                return prgvar.IsPelnevexas;
            }
        }
        public bool CsakHozzarendelt
        {
            get { return m_CsakHozzarendelt; }
            set
            {
                if (m_CsakHozzarendelt == value)
                    return;
                m_CsakHozzarendelt = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CsakHozzarendelt"));
                }
            }
        }

        public Int16 Ev
        {
            get { return m_Ev; }
            set
            {
                if (m_Ev == value)
                    return;
                m_Ev = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }
        }
        public ICollectionView AlkmodRecords
        {
            get
            {
                return m_AlkmodsView;
            }
            set
            {
                m_AlkmodsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("AlkmodRecords"));
                }
            }
        }


        public ICollectionView JogcimRecords
        {
            get
            {
                return m_JogcimsView;
            }
            set
            {
                m_JogcimsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("JogcimRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanJogcim"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                }
            }
        }
        /// <summary>
        /// Drives bindings that need a non-empty list, and is raised whenever JogcimRecords is
        /// reassigned.
        /// </summary>
        public bool VanJogcim
        {
            get
            {
                if (m_Jogcims == null) return false;
                else
                    return (m_Jogcims.Count > 0);
            }
        }

        /// <summary>
        /// True only when the list is non-empty, a current item exists and its JogHasznalt is not
        /// 1.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if (m_Jogcims == null) return false;
                else
                {
                    if (m_Jogcims.Count > 0)
                    {
                        if (m_JogcimsView.CurrentItem != null)
                        {
                            if (((EditableJogcimRecord)m_JogcimsView.CurrentItem).JogHasznalt == 1)
                                return false;
                            else
                                return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }
        /// <summary>
        /// Raises no change check, so it always notifies. KeresSzoveg and RogzSorrend are raised
        /// with it because both are derived from m_Sorrend.
        /// </summary>
        public Int16 Sorrend
        {
            get { return m_Sorrend; }
            set
            {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzSorrend"));
                }
            }
        }

        public bool Hozzarendelt
        {
            get { return m_Hozzarendelt; }
            set
            {
                m_Hozzarendelt = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Hozzarendelt"));
            }
        }

        public bool RogzSorrend
        {
            get
            {
                return (m_Sorrend == 0);
            }
        }
        public string Keresett
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
            }
        }

        /// <summary>
        /// Label text for the search box in each order mode, matching the Kod values of
        /// m_Sorrendek.
        /// </summary>
        public string KeresSzoveg
        {
            get {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Jogcím kódra";
                    case 1:
                        return "Keresés a jogcím kódra";
                    case 2:
                        return "Keresés a megnevezésre";
                    default:
                        return "";
                        
                }
            }
        }
        /// <summary>
        /// Entering or leaving edit mode changes Modosithat and the three tab-enabled flags, so all
        /// of them are raised together.
        /// </summary>
        public bool Edital
        {
            get { return m_Edital; }
            set
            {
                m_Edital = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Edital"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
                    PropertyChanged(this, new PropertyChangedEventArgs("CsoportTabEnabled"));
                    PropertyChanged(this, new PropertyChangedEventArgs("JogcimTabEnabled"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ParameterTabEnabled"));
                }
            }
        }
        /// <summary>
        /// The getter is true only when changes are allowed and no edit is in progress, so the
        /// buttons bound to it turn off while a panel is being edited.
        /// </summary>
        public bool Modosithat
        {
            get { return (m_Modosithat && !m_Edital); }
            set
            {
                if (m_Modosithat == value)
                    return;
                m_Modosithat = value;
                // PropertyChanged is invoked without a null check here, so this setter relies on a
                // binding already being subscribed.
                PropertyChanged(this, new PropertyChangedEventArgs("Modosithat"));
            }
        }

        /// <summary>
        /// Both lists are reloaded with the SelectionChanged handlers detached, so the clearing and
        /// refilling fire no highlight or panel rebuilds. The alkmod list is reloaded first so the
        /// jogcim query sees the restored alkmod selection. Current records are passed in so the
        /// same rows are selected again afterwards.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            JogcimListDataGrid.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(JogcimListDataGrid_SelectionChanged);
            AlkmodListDataGrid.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(AlkmodListDataGrid_SelectionChanged);
            EditableAlkmodRecord ujrecAlk;
            ujrecAlk = (EditableAlkmodRecord)m_AlkmodsView.CurrentItem;
            LoadAlkmodDataToGrid(ujrecAlk);
            EditableJogcimRecord ujrec;
            ujrec = (EditableJogcimRecord)m_JogcimsView.CurrentItem;
            LoadDataToGrid(ujrec);
            JogcimListDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(JogcimListDataGrid_SelectionChanged);
            AlkmodListDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(AlkmodListDataGrid_SelectionChanged);
        }

        void LoadDataToGrid(EditableJogcimRecord aktrec)
        {
            // Note counts are refreshed together with the list so that MegjegyzesFejSzoveg stays
            // consistent with the reloaded records.
            if (prgvar.IsPelnevexas)
            {
                megjegyzesdb = dbclient.GetJogcimMegjegyzesList(m_Ev);
            }
            m_Jogcims.Clear();
            List<Jogcim> Jogcimok = new List<Jogcim>();
            // The short-circuit means AlkmodRecords is touched only when the assigned-only flag is
            // on. The full list is used when no alkmod is current.
            if (m_CsakHozzarendelt && (AlkmodRecords.CurrentItem != null))
                Jogcimok = dbclient.GetAllJogcimInAlk(m_Ev, ((EditableAlkmodRecord)AlkmodRecords.CurrentItem).AlkKar);
            else
                Jogcimok = dbclient.GetAllJogcim(m_Ev);

            foreach (Jogcim rec in Jogcimok)
            {
                EditableJogcimRecord Ujrec = new EditableJogcimRecord(this.dbclient, rec, this.m_KifKiert);
                m_Jogcims.Add(Ujrec);
            }

            // GetDefaultView returns the same view for the same collection instance, so its filter
            // persists across reloads. Setting the property raises VanJogcim and Torolheto.
            JogcimRecords = CollectionViewSource.GetDefaultView(m_Jogcims);
            SetOrder();
            // Refresh re-sorts and re-filters the rebuilt collection, including the mode 2 name
            // filter.
            JogcimRecords.Refresh();
            if (aktrec == null)
                JogcimRecords.MoveCurrentToFirst();
            else
            {
                bool talal;
                talal = false;
                // Reselects the previous record by JogcimKod, because all records were recreated
                // as new instances. If that key is gone, for example after deletion or a changed
                // alkmod filter, the first row is selected.
                foreach (EditableJogcimRecord jog in JogcimRecords)
                    if (jog.JogcimKod == aktrec.JogcimKod)
                    {
                        m_JogcimsView.MoveCurrentTo(jog);
                        talal = true;
                        break;
                    }
                if (!talal)
                    m_JogcimsView.MoveCurrentToFirst();
            }
            if (JogcimListDataGrid.SelectedItem != null)
                JogcimListDataGrid.ScrollIntoView(JogcimListDataGrid.SelectedItem);
        }
        /// <summary>
        /// Same reload and reselect pattern as LoadDataToGrid, but matched on AlkKar. This list has
        /// no sort or filter applied here.
        /// </summary>
        void LoadAlkmodDataToGrid(EditableAlkmodRecord aktrec)
        {
            m_Alkmods.Clear();
            List<Alkmod> Alkmodok = dbclient.GetAllErvenyesAlkmod(m_Ev);

            foreach (Alkmod rec in Alkmodok)
            {
                EditableAlkmodRecord Ujrec = new EditableAlkmodRecord(this.dbclient, rec);
                m_Alkmods.Add(Ujrec);
            }

            AlkmodRecords = CollectionViewSource.GetDefaultView(m_Alkmods);
            AlkmodRecords.Refresh();
            if (aktrec == null)
                AlkmodRecords.MoveCurrentToFirst();
            else
            {
                bool talal;
                talal = false;
                foreach (EditableAlkmodRecord jog in AlkmodRecords)
                    if (jog.AlkKar == aktrec.AlkKar)
                    {
                        m_AlkmodsView.MoveCurrentTo(jog);
                        talal = true;
                        break;
                    }
                if (!talal)
                    m_AlkmodsView.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Clears and rebuilds the panel of the active tab. With uj set, and only on tab 0, it
        /// first creates a new record whose JogSorrend sits between the current row and its
        /// neighbour.
        /// </summary>
        void EditAblakHozzaAd(bool uj)
        {
            switch (m_SelectedTab)
            {
                case 0:

                    JogcimAlapadatok alapadatok;
                    stJogcimAdat.Children.Clear();
                    if (uj)
                    {
                        // The anchor key comes from m_AktJogcim, which the selection handler keeps
                        // in step with the current row.
                        decimal jogsorrendk = m_AktJogcim.JogSorrend;
                        decimal addsorrend;
                        addsorrend = 0;
                        decimal newsorrend;
                        // 1000 is the key used when the list is empty, since the midpoint step
                        // below is then skipped.
                        newsorrend = 1000;
                        if (m_Jogcims.Count != 0)
                        {
                            if (m_Eleszur)
                            {
                                // m_Eleszur is only set at position 0, so addsorrend stays 0 and
                                // the new key becomes half of the first row's key, for example
                                // 1000 gives 500.
                                if (m_JogcimsView.CurrentPosition != 0)
                                {
                                    m_JogcimsView.MoveCurrentToPrevious();
                                    addsorrend = ((EditableJogcimRecord)m_JogcimsView.CurrentItem).JogSorrend;
                                }

                            }
                            else
                            {
                                // At the last row the neighbour is taken as the anchor plus 1000,
                                // so 4000 gives (4000 + 5000) / 2 = 4500. Otherwise the next row
                                // bounds it: 2000 and 3000 give 2500. Moving to the next row
                                // changes the view's current item.
                                if (m_JogcimsView.CurrentPosition == m_Jogcims.Count - 1)
                                {
                                    addsorrend = jogsorrendk + 1000;
                                }
                                else
                                {
                                    m_JogcimsView.MoveCurrentToNext();
                                    addsorrend = ((EditableJogcimRecord)m_JogcimsView.CurrentItem).JogSorrend;
                                }
                            }
                            newsorrend = (jogsorrendk + addsorrend) / 2;
                        }
                        // The new record only replaces m_AktJogcim. It joins m_Jogcims in
                        // TarolButton_Click, where UjJogcim marks it for adding.
                        m_AktJogcim = new EditableJogcimRecord(dbclient, this.m_KifKiert);
                        m_AktJogcim.UjJogcim = true;
                        m_AktJogcim.Ev = m_Ev;
                        m_AktJogcim.JogSorrend = newsorrend;

                    }
                    if (m_AktJogcim != null) m_AktJogcim.InEditMode = m_Edital;
                    // Modifying is allowed on this tab only when the list has records.
                    Modosithat = m_Jogcims.Count > 0;
                    alapadatok = new JogcimAlapadatok(dbclient, m_AktJogcim);
                    // The panel is new on every call, so its buttons are wired here. Each handler
                    // unsubscribes itself from the button that raised it.
                    alapadatok.TarolButton.Click += new System.Windows.RoutedEventHandler(TarolButton_Click);
                    alapadatok.MegsemButton.Click += new System.Windows.RoutedEventHandler(RogzitoButton_Click);
                    stJogcimAdat.Children.Add(alapadatok);
                    break;
                case 1:
                    stParameter.Children.Clear();
                    BerParameterAdatok parameterek;

                    // The parameter is keyed by year, the current record's JogcimKod and the
                    // current alkmod's AlkKar. Null means the record is not assigned to that
                    // alkmod, so the panel stays empty and Hozzarendelt turns false.
                    Parameter par = dbclient.GetParameter(m_Ev, m_AktJogcim.JogcimKod, m_AktAlkmod.AlkKar);
                    if (par != null)
                    {
                        EditableBerParameterRecord ujrec = new EditableBerParameterRecord(dbclient, par, m_KifKiert);
                        Hozzarendelt = true;
                        ujrec.InEditMode = m_Edital;
                        parameterek = new BerParameterAdatok(dbclient, ujrec, m_AktJogcim.JogSzamrog);
                        parameterek.TarolButton.Click += new System.Windows.RoutedEventHandler(RogzitoButton_Click);
                        parameterek.MegsemButton.Click += new System.Windows.RoutedEventHandler(RogzitoButton_Click);
                        stParameter.Children.Add(parameterek);
                    }
                    else
                    {
                        Hozzarendelt = false;
                    }
                    break;
                case 2:
                    stCsoport.Children.Clear();
                    // The group panel receives m_Edital directly instead of through a record's
                    // InEditMode.
                    CsoportJogcimAdatok csoport = new CsoportJogcimAdatok(dbclient, m_Ev, m_AktAlkmod.AlkKar, m_AktJogcim.JogcimKod, m_Edital);
                    csoport.TarolButton.Click += new System.Windows.RoutedEventHandler(RogzitoButton_Click);
                    csoport.MegsemButton.Click += new System.Windows.RoutedEventHandler(RogzitoButton_Click);
                    stCsoport.Children.Add(csoport);
                    break;
                case 3:
                    stMegjegytes.Children.Clear();
                    JogcimMegjegyzesAdat megjegyzes = new JogcimMegjegyzesAdat(dbclient, m_Ev, m_AktJogcim.JogcimKod);
                    // The notes panel gets no save or cancel wiring. Its PropertyChanged is used
                    // to refresh the note counts instead.
                    megjegyzes.PropertyChanged += new PropertyChangedEventHandler(Wind_PropertyChanged);
                    stMegjegytes.Children.Add(megjegyzes);
                    break;
                // Tab indexes outside 0 to 3 build no panel and disable modifying.
                default:
                    Modosithat = false;
                    break;
            }

        }

        /// <summary>
        /// Reloads the note counts only when the panel reports a change and the note feature is on,
        /// then refreshes the header bound to MegjegyzesFejSzoveg.
        /// </summary>
        private void Wind_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((sender as JogcimMegjegyzesAdat).Valtozott)
            {
                if (prgvar.IsPelnevexas)
                {
                    megjegyzesdb = dbclient.GetJogcimMegjegyzesList(m_Ev);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("MegjegyzesFejSzoveg"));
                    }
                }

            }
        }

        /// <summary>
        /// Shared by the save and cancel buttons of several panels. It leaves edit mode and
        /// rebuilds the panel for the same record.
        /// </summary>
        private void RogzitoButton_Click(object sender, RoutedEventArgs e)
        {
            (sender as Button).Click -= new System.Windows.RoutedEventHandler(RogzitoButton_Click);
            Edital = false;
            EditAblakHozzaAd(false);
        }

        /// <summary>
        /// Save handler of the tab 0 panel. A record made by EditAblakHozzaAd(true) is appended to
        /// the collection only here. The view's sort then places it by its JogSorrend.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            (sender as Button).Click -= new System.Windows.RoutedEventHandler(TarolButton_Click);
            Edital = false;
            if (m_AktJogcim.UjJogcim)
                m_Jogcims.Add(m_AktJogcim);
            EditAblakHozzaAd(false);
        }


        /// <summary>
        /// Changing the tab rebuilds that tab's panel for the current records before the
        /// tab-selection flags are raised.
        /// </summary>
        public int SelectedTab
        {
            get { return m_SelectedTab; }
            set
            {
                if (m_SelectedTab == value)
                    return;
                m_SelectedTab = value;
                EditAblakHozzaAd(false);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTab"));
                    PropertyChanged(this, new PropertyChangedEventArgs("JogcimTabIsSelected"));
                    PropertyChanged(this, new PropertyChangedEventArgs("ParameterTabIsSelected"));
                    PropertyChanged(this, new PropertyChangedEventArgs("CsoportTabIsSelected"));
                }
            }
        }
        public bool ParameterTabIsSelected
        {
            get { return (m_SelectedTab == 1); }
        }
        public bool CsoportTabIsSelected
        {
            get { return (m_SelectedTab == 2); }
        }
        public bool JogcimTabIsSelected
        {
            get { return (m_SelectedTab == 0); }
        }
        /// <summary>
        /// While editing, only the tab being edited stays enabled. Editing on tab 1 leaves
        /// ParameterTabEnabled true and the other two flags false.
        /// </summary>
        public bool JogcimTabEnabled
        {
            get
            {
                return (!m_Edital || m_SelectedTab == 0);
            }
        }
        public bool CsoportTabEnabled
        {
            get
            {
                return (!m_Edital || m_SelectedTab == 2);
            }
        }
        public bool ParameterTabEnabled
        {
            get
            {
                return (!m_Edital || m_SelectedTab == 1);
            }
        }

        /// <summary>
        /// In assigned-only mode the jogcim list depends on the alkmod, so it is reloaded for the
        /// new one with the handlers detached. m_AktJogcim is then set by hand because the jogcim
        /// selection handler did not run.
        /// </summary>
        private void AlkmodListDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (m_CsakHozzarendelt)
            {
                JogcimListDataGrid.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(JogcimListDataGrid_SelectionChanged);
                AlkmodListDataGrid.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(AlkmodListDataGrid_SelectionChanged);
                EditableJogcimRecord ujrec;
                ujrec = (EditableJogcimRecord)m_JogcimsView.CurrentItem;
                LoadDataToGrid(ujrec);
                JogcimListDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(JogcimListDataGrid_SelectionChanged);
                AlkmodListDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(AlkmodListDataGrid_SelectionChanged);
                if (m_JogcimsView.CurrentItem != null)
                    m_AktJogcim = (EditableJogcimRecord)m_JogcimsView.CurrentItem;

            }
            // The alkmod record is taken only when one is current. Otherwise the previous one
            // stays in place for the parameter and group panels.
            if ((EditableAlkmodRecord)AlkmodRecords.CurrentItem != null)
            {
                m_AktAlkmod = (EditableAlkmodRecord)AlkmodRecords.CurrentItem;
            }

            EditAblakHozzaAd(false);
        }

        /// <summary>
        /// If the record already has parameters under other alkmods, a modal popup lists those
        /// alkmods and offers to copy one. Otherwise an empty parameter for the current pair is
        /// created with operation code 0.
        /// </summary>
        private void JogcimHozzaAdButton_Click(object sender, RoutedEventArgs e)
        {
            List<Alkmod> atoltopar = dbclient.GetAlkmodWhereJogcimInParameter(m_Ev, ((EditableJogcimRecord)JogcimRecords.CurrentItem).JogcimKod);
            if (atoltopar.Count > 0)
            {
                List<EditableAlkmodRecord> alkmodok = new List<EditableAlkmodRecord>();
                foreach (Alkmod akt in atoltopar)
                {
                    alkmodok.Add(new EditableAlkmodRecord(dbclient, akt));
                }
                ParameterAttoltPopup par = new ParameterAttoltPopup(alkmodok);
                par.Owner = Window.GetWindow(this);
                par.WindowTitle = "Paraméterezés áttöltése";
                par.Closed += new EventHandler(ParameterAttoltPopup_Closed);
                par.ShowDialog();
            }
            else
            {
                Parameter par = new Parameter() { ev = m_Ev, alk_kar = ((EditableAlkmodRecord)m_AlkmodsView.CurrentItem).AlkKar, jogcimkod = ((EditableJogcimRecord)JogcimRecords.CurrentItem).JogcimKod };
                string hibauzi = string.Empty;
                dbclient.ParameterMuv(par, 0, ref hibauzi);
                EditAblakHozzaAd(false);
            }
        }

        /// <summary>
        /// Closed fires before ShowDialog returns, so this handler does the insert. On OK, the
        /// formula and limit fields of the parameter under the chosen alkmod (KivAlk) are copied
        /// into a new parameter for the current alkmod. On cancel, an empty one is inserted.
        /// </summary>
        private void ParameterAttoltPopup_Closed(object sender, EventArgs e)
        {
            ParameterAttoltPopup par = sender as ParameterAttoltPopup;
            if (par != null)
            {
                string hibauzi = string.Empty;
                par.Closed -= new EventHandler(ParameterAttoltPopup_Closed);
                if (par.DialogResult.HasValue && par.DialogResult.Value)
                {
                    Parameter atollpar = dbclient.GetParameter(m_Ev, ((EditableJogcimRecord)JogcimRecords.CurrentItem).JogcimKod, par.KivAlk);
                    Parameter par2 = new Parameter()
                    {
                        ev = atollpar.ev,
                        alk_kar = ((EditableAlkmodRecord)m_AlkmodsView.CurrentItem).AlkKar,
                        jogcimkod = atollpar.jogcimkod,
                        par_keplet = atollpar.par_keplet,
                        par_emax = atollpar.par_emax,
                        par_emaxosszeg = atollpar.par_emaxosszeg,
                        par_hmax = atollpar.par_hmax,
                        par_hmaxosszeg = atollpar.par_hmaxosszeg,
                        par_hmin = atollpar.par_hmin,
                        par_hminosszeg = atollpar.par_hminosszeg
                    };

                    dbclient.ParameterMuv(par2, 0, ref hibauzi);
                    EditAblakHozzaAd(false);
                }
                else
                {
                    Parameter par2 = new Parameter() { ev = m_Ev, alk_kar = ((EditableAlkmodRecord)m_AlkmodsView.CurrentItem).AlkKar, jogcimkod = ((EditableJogcimRecord)JogcimRecords.CurrentItem).JogcimKod };
                    dbclient.ParameterMuv(par2, 0, ref hibauzi);
                    EditAblakHozzaAd(false);
                }

            }
        }

        private void ParameterModositButton_Click(object sender, RoutedEventArgs e)
        {
            Edital = true;
            EditAblakHozzaAd(false);
        }

        /// <summary>
        /// Deletes the parameter that links the current record to the current alkmod, using
        /// operation code 2, then rebuilds the panel, which now finds no parameter.
        /// </summary>
        private void JogcimKiveszButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztosan törölni szeretné a  jogcímet az alkalmazás mód paraméterezéséből?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                Parameter par = dbclient.GetParameter(m_Ev, ((EditableJogcimRecord)JogcimRecords.CurrentItem).JogcimKod, ((EditableAlkmodRecord)AlkmodRecords.CurrentItem).AlkKar);
                string sRetval = string.Empty;
                if (dbclient.ParameterMuv(par, 2, ref sRetval))
                {
                    MessageBox.Show("A jogcím törlése az alkalmazás mód paraméterezéséből sikeresen megtörtént.");
                    EditAblakHozzaAd(false);
                }
                else
                {
                    MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + sRetval, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void CsoportModositButton_Click(object sender, RoutedEventArgs e)
        {
            Edital = true;
            EditAblakHozzaAd(false);
        }

        /// <summary>
        /// Reloads the list with the handlers detached. LoadDataToGrid reads m_CsakHozzarendelt, so
        /// the list follows the value that flag holds when the click is handled.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            JogcimListDataGrid.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(JogcimListDataGrid_SelectionChanged);
            AlkmodListDataGrid.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(AlkmodListDataGrid_SelectionChanged);
            EditableJogcimRecord ujrec;
            ujrec = (EditableJogcimRecord)JogcimRecords.CurrentItem;
            LoadDataToGrid(ujrec);
            JogcimListDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(JogcimListDataGrid_SelectionChanged);
            AlkmodListDataGrid.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(AlkmodListDataGrid_SelectionChanged);
        }

        /// <summary>
        /// Makes Dispose idempotent: after the first call, repeated calls return immediately.
        /// </summary>
        bool disposed;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                
            }
            // Detaches the four grid handlers attached in the constructor, so the grids no longer
            // call into this control.
            JogcimListDataGrid.PreviewMouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(JogcimListDataGrid_PreviewMouseLeftButtonDown);
            JogcimListDataGrid.Drop -= new System.Windows.DragEventHandler(JogcimListDataGrid_Drop);
            JogcimListDataGrid.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(JogcimListDataGrid_SelectionChanged);
            AlkmodListDataGrid.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(AlkmodListDataGrid_SelectionChanged);

            disposed = true;
        }

        /// <summary>
        /// Header text for the notes tab. It looks up the current record's JogcimKod in
        /// megjegyzesdb and shows the note count and the date of the latest note, or the plain
        /// default text when there is no entry.
        /// </summary>
        public string MegjegyzesFejSzoveg
        {
            get
            {
                string szoveg = "Megjegyzés";
                JogcimMegjegyzesDb akt = megjegyzesdb.Where(m => m.Jogcimkod == m_AktJogcim.JogcimKod).FirstOrDefault();
                if (akt != null)
                {
                    szoveg = akt.MegjegyzesDb.ToString() + " db megjegyzés, Utolsó:" + akt.UtolsoMegjegyzesDatum.ToString("yyy.MM.dd");
                }
                return szoveg;
            }
        }

        /// <summary>
        /// Opens a modal window with all notes for the control's year, independent of the selected
        /// record.
        /// </summary>
        private void MegjegyzesButton_Click(object sender, RoutedEventArgs e)
        {
            JogcimMegjegyzesMegnez megjegyzesek = new JogcimMegjegyzesMegnez(this.dbclient, this.m_Ev);
            megjegyzesek.Owner = System.Windows.Window.GetWindow(this);
            megjegyzesek.WindowTitle = "Adott időszak jogcímekhez kapcsolódó megjegyzései";
            megjegyzesek.ShowDialog();
        }

        /// <summary>
        /// Matches the GetPosition method of both MouseButtonEventArgs and DragEventArgs, so the
        /// press and the drop share the same row hit test.
        /// </summary>
        public delegate Point GetDragDropPosition(IInputElement theElement);
    }
}
