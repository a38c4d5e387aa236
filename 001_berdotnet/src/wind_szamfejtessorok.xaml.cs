/*
 * Shows, filters and edits the rows (EditableSzamsorRecord) that belong to one header record
 * (m_SzamfejtFej) in a WPF grid. It also stores them and manages per-row custom parameters through
 * context-menu actions. LoadDataToGrid fills m_Szamsors from dbclient and decides each row's
 * visibility, either from user flags or by evaluating the row's Lathato expression with the shared
 * KifejezesKiertekelo. All sorting, filtering, searching and keyboard paging go through one
 * ICollectionView over that collection, driven by m_Sorrend, m_OsszesJogcim, m_InEditMode and the
 * search box text. The current row is highlighted by saving its look into m_ElozoKivalJogcim when
 * it becomes current and restoring it when currency leaves; those handlers are attached only once
 * the control is Loaded. Each custom-parameter action writes through dbclient, then re-reads the
 * current row's EgyediParam, AlkEgyediParam and Nullazott flags into the bindable properties.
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
using System.Windows.Media;
using KifejezesKiertekeloLib;
using NumericTextBox;
using BerKifejezesKiertekelo;

namespace berdotnet
{
  public partial class wind_szamfejtessorok : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// Backing list for the grid. LoadDataToGrid clears and refills it in place, so the default
    /// view taken from it stays tied to the same collection across reloads, and TarolButton_Click
    /// walks it directly rather than the view.
    /// </summary>
    private System.Collections.ObjectModel.ObservableCollection<EditableSzamsorRecord> m_Szamsors;
    /// <summary>
    /// View over m_Szamsors that carries the sort, the filter and the current row; every
    /// navigation, search and menu action works on this view's CurrentItem.
    /// </summary>
    private System.ComponentModel.ICollectionView m_SzamsorsView = null;
    /// <summary>
    /// Pushed to every row by the InEditMode setter and to new rows in LoadDataToGrid; it also
    /// picks the filter SetFilter installs and gates the arrow-key handling in
    /// NumericTextBox_PreviewKeyDown.
    /// </summary>
    private bool m_InEditMode;
    private bool m_EgyediParam;
    private bool m_AlkEgyediParam;
    /// <summary>
    /// Shared by all instances; the Kod values 0, 1 and 2 are the cases switched on in SetOrder,
    /// KeresSzoveg, KeresTextBox_TextChanged and NevreSzur, so a new entry needs a matching case in
    /// each of them.
    /// </summary>
    private static ObservableCollection<KodTablaClass> m_Sorrendek =
      new ObservableCollection<KodTablaClass>()
      {
        new KodTablaClass() { Kod = 0, Nev = "Rögzítési sorrend" },
        new KodTablaClass() { Kod = 1, Nev = "Jogcímkód"},
        new KodTablaClass() { Kod = 2, Nev = "Megnevezés"}
          };
    /// <summary>
    /// Snapshot of the current row's colours and font size taken before it is highlighted;
    /// SzamsorRecords_CurrentChanging copies it back onto the row being left. Only JogcimKod and
    /// Megjelenites are filled in.
    /// </summary>
    private EditableSzamsorRecord m_ElozoKivalJogcim = null;
    private EditableSzfejRecord m_SzamfejtFej = null;
    private BerKifejezesParameter m_BerPar = null;
    private KifejezesKiertekelo m_kifKiert = null;
    /// <summary>
    /// Viewport height of the grid's ScrollViewer, used unchanged as the number of rows PageUp and
    /// PageDown jump. It stays 0 until SetSorokSzama finds the ScrollViewer, and with 0 those keys
    /// do not move the current row.
    /// </summary>
    private double m_SorokSzamaGridben = 0;
    /// <summary>
    /// True while the search box has keyboard focus. CurrentChanged and LoadDataToGrid then skip
    /// setting ErtekIsFocused, so moving currency while searching does not pull focus into the
    /// value cell.
    /// </summary>
    private bool m_Keres = false;
    /// <summary>
    /// Passed unchanged to GetAllSzamsorMegjelAdatForSzamfejt on every load.
    /// </summary>
    private short m_Szures = -1;
    private bool m_Nullazott;
    private bool m_RogzithetDevizat;
    /// <summary>
    /// Selects one of four row filters (0 to 3) in SzurtFilterRecords and
    /// SzurtFilterCsakModosithatoRecords; any other value makes both filters reject every row.
    /// </summary>
    private short m_OsszesJogcim=1;
    private berdataprovider dbclient = null;
    private string m_Alkkar = string.Empty;
    /// <summary>
    /// When true, every load puts currency on the last visible row instead of trying to return to
    /// the previously current row.
    /// </summary>
    private bool m_Vegere = false;
    /// <summary>
    /// The order of steps matters here. DataContext is set first so XAML bindings resolve against
    /// this control. The view is created before InEditMode is set because that setter iterates the
    /// view. InEditMode is set before LoadDataToGrid so new rows get the mode and SetFilter picks
    /// the matching filter. The currency handlers wait for Loaded because they need the grid and
    /// its ScrollViewer.
    /// </summary>
    public wind_szamfejtessorok(berdataprovider DBClient, EditableSzfejRecord SzamfejtFej, EditableSzamsorRecord aktrec, bool Edital, short EltettSorrend, short Szures, BerKifejezesParameter BerPar, short OsszJogcim, KifejezesKiertekelo kifkiert,bool vegere)
    { 
      InitializeComponent();
      this.DataContext = this;
      dbclient = DBClient;
      m_ElozoKivalJogcim = new EditableSzamsorRecord(dbclient);
      m_Szamsors = new ObservableCollection<EditableSzamsorRecord>();
      m_SzamfejtFej = SzamfejtFej;
      m_OsszesJogcim = OsszJogcim;
      m_BerPar = BerPar;
      m_kifKiert = kifkiert;
      SzamsorRecords = CollectionViewSource.GetDefaultView(m_Szamsors);
      SzamsorRecords.Refresh();
      // Written to the field rather than the Sorrend property, so no change notification fires;
      // SetOrder inside LoadDataToGrid reads it.
      m_Sorrend = EltettSorrend;
      m_Szures = Szures;
      m_Vegere = vegere;
      // The setter returns early when the value is false, the field's default, so in view mode no
      // row is touched here.
      InEditMode = Edital;
      LoadDataToGrid(aktrec);
      this.Loaded += new System.Windows.RoutedEventHandler(wind_szamsor_Loaded);
    }

    /// <summary>
    /// Runs once when the control enters the visual tree and finishes the setup that needs the live
    /// grid.
    /// </summary>
    private void wind_szamsor_Loaded(object sender, RoutedEventArgs e)
    {
      // Detaches itself because Loaded can fire again when the control is re-added to the tree;
      // the currency handlers below would otherwise be attached twice.
      this.Loaded -= new System.Windows.RoutedEventHandler(wind_szamsor_Loaded);
      // From here on, leaving a row restores its saved look (CurrentChanging) and entering a row
      // saves and highlights it (CurrentChanged).
      SzamsorRecords.CurrentChanging += new CurrentChangingEventHandler(SzamsorRecords_CurrentChanging);
      SzamsorRecords.CurrentChanged += new EventHandler(SzamsorRecords_CurrentChanged);
      // The row made current inside LoadDataToGrid moved before these handlers existed, so it is
      // highlighted explicitly here; a null CurrentItem is ignored by the callee.
      ElozoMegjelenitesAllapotMent((EditableSzamsorRecord)SzamsorRecords.CurrentItem);
      // The ScrollViewer exists only once the grid's template is applied, which is why page size
      // is first measured here.
      SetSorokSzama();
    }

    /// <summary>
    /// Fires after each currency move. It saves and highlights the new row, and in edit mode, when
    /// the search box is not focused, it also marks the row's value cell for focus. The Refresh
    /// re-runs sort and filter so item templates pick up ErtekIsFocused.
    /// </summary>
    private void SzamsorRecords_CurrentChanged(object sender, EventArgs e)
    {
      if (SzamsorRecords.CurrentItem != null)
      {
        EditableSzamsorRecord curritem = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
        ElozoMegjelenitesAllapotMent(curritem);
        if (m_InEditMode && !m_Keres)
        {
          curritem.ErtekIsFocused = true;
          SzamsorRecords.Refresh();
        }
      }
    }

    /// <summary>
    /// Copies the row's back colour, font colour and font size into a fresh record, then gives the
    /// row the menu-highlight background, white text and a font two points larger; for example size
    /// 12 becomes 14 and goes back to 12 on CurrentChanging. The snapshot holds whatever the row
    /// shows at the moment of the call.
    /// </summary>
    private void ElozoMegjelenitesAllapotMent(EditableSzamsorRecord sze)
    {
      if (sze != null)
      {
        m_ElozoKivalJogcim = new EditableSzamsorRecord(dbclient);
        m_ElozoKivalJogcim.JogcimKod = sze.JogcimKod;
        m_ElozoKivalJogcim.Megjelenites.BackColor = sze.Megjelenites.BackColor;
        m_ElozoKivalJogcim.Megjelenites.FontColor = sze.Megjelenites.FontColor;
        m_ElozoKivalJogcim.Megjelenites.FontSize = sze.Megjelenites.FontSize;
        sze.Megjelenites.BackColor = System.Windows.SystemColors.MenuHighlightBrush;
        sze.Megjelenites.FontColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
        sze.Megjelenites.FontSize = sze.Megjelenites.FontSize + 2;
      }
    }

    /// <summary>
    /// Fires before currency moves, while CurrentItem is still the row being left. It drops the
    /// value-cell focus flag and copies the saved look back. CurrentItem is null when the position
    /// is before the first or after the last row, hence the check.
    /// </summary>
    private void SzamsorRecords_CurrentChanging(object sender, CurrentChangingEventArgs e)
    {
      if (SzamsorRecords.CurrentItem != null)
      {
        EditableSzamsorRecord aktsor = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
        aktsor.ErtekIsFocused = false;
        if (m_ElozoKivalJogcim != null)
        {
          aktsor.Megjelenites.BackColor = m_ElozoKivalJogcim.Megjelenites.BackColor;
          aktsor.Megjelenites.FontColor = m_ElozoKivalJogcim.Megjelenites.FontColor;
          aktsor.Megjelenites.FontSize = m_ElozoKivalJogcim.Megjelenites.FontSize;
        }
      }
    }

    
    /// <summary>
    /// LoadDataToGrid assigns this after each reload; the setter raises PropertyChanged so the
    /// grid's ItemsSource binding re-reads the view.
    /// </summary>
    public System.ComponentModel.ICollectionView SzamsorRecords
    {
      get { return this.m_SzamsorsView; }
      set
      {
        this.m_SzamsorsView = value;
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("SzamsorRecords"));
      }
    }
    /// <summary>
    /// Does nothing when the value is unchanged; otherwise it pushes the mode to each row and
    /// notifies bindings.
    /// </summary>
    public bool InEditMode
    {
      get { return m_InEditMode; }
      set
      {
        if (m_InEditMode == value)
          return;
        m_InEditMode = value;

        // Enumerating an ICollectionView yields only rows that pass its current filter, so rows
        // hidden at this moment keep their previous InEditMode.
        foreach (EditableSzamsorRecord x in SzamsorRecords)
        {
          x.InEditMode = m_InEditMode;
        }

        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("InEditMode"));
      }
    }

    public EditableSzfejRecord SzamfejtFejRecord { get { return this.m_SzamfejtFej; } }
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Bound flag for the currency-entry UI; SzamsorListDataGrid_SelectionChanged recomputes it
    /// from the current row.
    /// </summary>
    public bool RogzithetDevizat
    {
      get
      {  return m_RogzithetDevizat; }
      set
      {
        if (m_RogzithetDevizat == value)
          return;
        m_RogzithetDevizat = value;
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("RogzithetDevizat"));
      }
    }

    /// <summary>
    /// Mirrors the current row's EgyediParameterezes for bindings. SelectionChanged and every
    /// custom-parameter action reassign it after changing the row, and the equality check keeps
    /// redundant notifications from firing.
    /// </summary>
    public bool EgyediParam
    {
      get { return m_EgyediParam; }
      set
      {
        if (m_EgyediParam == value)
          return;
        m_EgyediParam = value;
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("EgyediParam"));
      }
    }

    /// <summary>
    /// Mirrors the current row's AlkalmazasEgyediParameterezes, refreshed at the same points as
    /// EgyediParam.
    /// </summary>
    public bool AlkEgyediParam
    {
      get { return m_AlkEgyediParam; }
      set
      {
        if (m_AlkEgyediParam == value)
          return;
        m_AlkEgyediParam = value;
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("AlkEgyediParam"));
      }
    }

    /// <summary>
    /// True when the current row's Nullazott field equals 1; reassigned by SelectionChanged and by
    /// each action that changes the row's parameters.
    /// </summary>
    public bool Nullazott
    {
      get { return m_Nullazott; }
      set
      {
        if (m_Nullazott == value)
          return;
        m_Nullazott = value;
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Nullazott"));
      }
    }

    /// <summary>
    /// Reloads every row from dbclient and passes the current row so LoadDataToGrid can reselect it
    /// by JogcimKod. Values typed but not yet stored are lost, because the collection is rebuilt
    /// from the data provider.
    /// </summary>
    private void FrissitButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      EditableSzamsorRecord aktrec = null;
      if((EditableSzamsorRecord)SzamsorRecords.CurrentItem!=null)
      {
        aktrec= (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
      }
      LoadDataToGrid(aktrec);
    }

    private short m_Sorrend = 0;
    /// <summary>
    /// Has no equality guard and does not re-sort by itself; sorrendCombo_SelectionChanged calls
    /// SetOrder. KeresSzoveg is notified too because that label is computed from m_Sorrend.
    /// </summary>
    public short Sorrend
    {
      get { return m_Sorrend; }
      set
      {
        m_Sorrend = value;
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Sorrend"));
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KeresSzoveg"));
      }
    }
    public ObservableCollection<KodTablaClass> Sorrendek
    {
      get { return m_Sorrendek; }
    }

    private string m_Keresett = string.Empty;
    public string Keresett
    {
      get { return m_Keresett; }
      set
      {
        m_Keresett = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Keresett"));
      }
    }

    /// <summary>
    /// Label text for the search box chosen by m_Sorrend; values outside 0 to 2 give an empty
    /// string.
    /// </summary>
    public string KeresSzoveg
    {
      get
      {
        switch (m_Sorrend)
        {
          case 0: return "Jogcím kódra";
          case 1: return "Keresés a jogcím kódra";
          case 2: return "Keresés a megnevezésre";
          default: return "";
        }
      }
    }

    /// <summary>
    /// Takes the first ScrollViewer found in the grid's visual tree. When none is found yet, the
    /// previous page size stays in place.
    /// </summary>
    private void SetSorokSzama()
    {
      System.Windows.Controls.ScrollViewer sv = VisualTreeHelpers.FindChild<ScrollViewer>(SzamsorListDataGrid);
      if (sv != null)
      {
        m_SorokSzamaGridben = sv.ViewportHeight;
      }
    }

    /// <summary>
    /// The combo is expected to have already written the new value into Sorrend through its
    /// binding, since SetOrder reads m_Sorrend.
    /// </summary>
    private void sorrendCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      SetOrder();
    }

    /// <summary>
    /// In orders 0 and 1 this jumps to the first row, in the view's current sort order among rows
    /// passing the filter, whose JogcimKod starts with the typed text, ignoring case. In order 2 it
    /// re-filters by name instead of moving currency.
    /// </summary>
    private void KeresTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
      string torzs = (sender as System.Windows.Controls.TextBox).Text;
      // An empty search box leaves currency unchanged. For name search it still re-applies the
      // filter, and NevreSzur treats blank text as "show all".
      if (torzs != "" || m_Sorrend == 2)
      {
        switch (m_Sorrend)
        {
          case 0://Jogsorrend
          case 1://Jogcímkód
            {
              foreach (EditableSzamsorRecord x in SzamsorRecords)
              {
                // The code is cut to the typed length before comparing, so a code shorter than the
                // text never matches. For example, with the text "120" the code "12" compares "12"
                // to "120" and fails, while "1200" gives "120" and matches.
                if (x.JogcimKod.Substring(0, System.Math.Min(torzs.Length, x.JogcimKod.Length)).ToUpper() == (torzs.ToUpper()))
                {
                  SzamsorRecords.MoveCurrentTo(x);
                  // Scrolls to the grid's selected item rather than to x, so the grid's selection
                  // must follow the view's current item for the scroll to land on the match.
                  SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem);
                  break;
                }
              }
            }
            break;
          case 2://Megnevezés
            {
              SetFilter();
            }
            break;
          default: break;
        }
      }
    }

    /// <summary>
    /// Replaces the sort with a single ascending key chosen by m_Sorrend: 0 by JogSorrend, 1 by
    /// JogcimKod, 2 by JogcimMegnev. Any other value keeps the previous sort. The filter is then
    /// re-installed and the current row scrolled into view.
    /// </summary>
    private void SetOrder()
    {
      switch (m_Sorrend)
      {
        case 0:
          SzamsorRecords.SortDescriptions.Clear();
          SzamsorRecords.SortDescriptions.Add(new SortDescription("JogSorrend", System.ComponentModel.ListSortDirection.Ascending));
          break;
        case 1:
          SzamsorRecords.SortDescriptions.Clear();
          SzamsorRecords.SortDescriptions.Add(new SortDescription("JogcimKod", System.ComponentModel.ListSortDirection.Ascending));
          break;
        case 2:
          SzamsorRecords.SortDescriptions.Clear();
          SzamsorRecords.SortDescriptions.Add(new SortDescription("JogcimMegnev", System.ComponentModel.ListSortDirection.Ascending));
          break;
      }
      SetFilter();
      if (SzamsorRecords.CurrentItem != null)
        SzamsorListDataGrid.ScrollIntoView(SzamsorRecords.CurrentItem);
    }

    /// <summary>
    /// Clearing the filter before assigning one makes the view re-evaluate every row even when the
    /// same filter method is installed again. This is how new name-search text and changed row
    /// values take effect. Edit mode uses the variant that also hides CsakOlvashato rows.
    /// </summary>
    private void SetFilter()
    {
      SzamsorRecords.Filter = null;
      if (m_InEditMode)
      {
        SzamsorRecords.Filter = SzurtFilterCsakModosithatoRecords;
      }
      else
      {
        SzamsorRecords.Filter = SzurtFilterRecords;
      }
    }

    /// <summary>
    /// Name filter used by both row filters; outside order 2 it passes every row. The search text
    /// is read straight from KeresTextBox, split on single spaces, and every non-blank word must
    /// occur in the lower-cased JogcimMegnev. For example, the text "alap bér" keeps a row named
    /// "Alapbér" but drops one named "Alap pótlék". Callers pass only rows already checked
    /// non-null.
    /// </summary>
    private bool NevreSzur(object obj)
    {
      EditableSzamsorRecord sze = obj as EditableSzamsorRecord;
      bool result = true;
      if (m_Sorrend == 2)
      {
        string keres = KeresTextBox.Text;
        if (string.IsNullOrWhiteSpace(keres))
        { return true; }
        string[] keresescsop = keres.Split(' ');
        // Reset to false only here, once the text is known to contain at least one non-blank word,
        // so the loop below always decides the result.
        result = false;
        string operand1 = sze.JogcimMegnev.ToLower();
        foreach (string keresesoper in keresescsop)
        {
          if (!string.IsNullOrWhiteSpace(keresesoper))
          {
            // Each word passes through AllTrim and lower-casing; the first missing word ends the
            // loop with false.
            if (operand1.IndexOf(keresesoper.AllTrim().ToLower()) != -1)
              result = true;
            else
            {
              result = false;
              break;
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// View-mode filter. With m_OsszesJogcim at 0 every row passes; at 1 only rows with
    /// JogcimIsLathato; at 2 rows with a non-zero Eves or Ertek, or header rows (FejlecJogcim); at
    /// 3 rows with a non-zero Ertek or header rows. Survivors then go through NevreSzur.
    /// </summary>
    private bool SzurtFilterRecords(object obj)
    {
      EditableSzamsorRecord sze = obj as EditableSzamsorRecord;
      bool result = true;
      switch (m_OsszesJogcim)
      {
        case 0: result = sze!=null; break;
        case 1: result = (sze!=null && sze.JogcimIsLathato); break;
        case 2: result = (sze != null && (sze.Eves!=0 || sze.Ertek!=0 || sze.FejlecJogcim)); break;
        case 3: result = (sze != null && (sze.Ertek != 0 || sze.FejlecJogcim)); break;
        default:
          return false;
      }
      if (result)
      {
        result = NevreSzur(obj);
      }
      return result;
    }

    private bool NevreSzurtFilterRecords(object obj)
    {
      EditableSzamsorRecord sze = obj as EditableSzamsorRecord;
      bool result = true;
      result = (sze != null );
      if (result)
      {
        result = NevreSzur(obj);
      }
      return result;
    }

    /// <summary>
    /// Edit-mode filter: the same four cases, with read-only rows always excluded. Cases 2 and 3
    /// also count EredetiErtek, the value at load time. A row loaded with a value therefore stays
    /// listed after the user clears it to 0, while the view-mode filter would drop it on the next
    /// refresh.
    /// </summary>
    private bool SzurtFilterCsakModosithatoRecords(object obj)
    {
      EditableSzamsorRecord sze = obj as EditableSzamsorRecord;
      bool result = true;
      switch (m_OsszesJogcim)
      {
        case 0: result = (sze != null && !sze.CsakOlvashato); break;
        case 1: result = (sze != null && sze.JogcimIsLathato && !sze.CsakOlvashato); break;
        case 2: result = (sze != null && (sze.Eves != 0 || sze.Ertek != 0 || sze.EredetiErtek != 0 || sze.FejlecJogcim) && !sze.CsakOlvashato); break;
        case 3: result = (sze != null && (sze.Ertek != 0 || sze.EredetiErtek != 0 || sze.FejlecJogcim) && !sze.CsakOlvashato); break;
        default:
          return false;
      }
      if (result)
      {
        result = NevreSzur(obj);
      }
      return result;
    }

    private bool FilterCsakModosithatoRecords(object obj)
    {
      bool result = true;
      EditableSzamsorRecord sze = obj as EditableSzamsorRecord;
      result = (sze != null && !sze.CsakOlvashato);
      if (result)
      {
        result = NevreSzur(obj);
      }
      return result;
    }

    /// <summary>
    /// Keyboard navigation for the value text boxes, active only in edit mode. Each handled key
    /// moves the view's current row and sets Handled so the text box does not also process it;
    /// Return behaves like Down.
    /// </summary>
    private void NumericTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (m_InEditMode) //nyilak csak szerkesztéskor vannak figyelve
      {
        switch (e.Key)
        {
          case Key.Up:
            // From the first row one Up moves currency before the first row, where CurrentItem is
            // null; further Up presses do nothing until the current row moves down again.
            if (!SzamsorRecords.IsCurrentBeforeFirst) { SzamsorRecords.MoveCurrentToPrevious(); if (SzamsorListDataGrid.SelectedItem != null) SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem); }
            e.Handled = true;
            break;
          case Key.Return:
          case Key.Down:
            if (!SzamsorRecords.IsCurrentAfterLast) { SzamsorRecords.MoveCurrentToNext(); if (SzamsorListDataGrid.SelectedItem != null) SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem); }
            e.Handled = true;
            break;
          case Key.Home:
            SzamsorRecords.MoveCurrentToFirst(); if (SzamsorListDataGrid.SelectedItem != null) SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem);
            e.Handled = true;
            break;
          case Key.End:
            SzamsorRecords.MoveCurrentToLast(); if (SzamsorListDataGrid.SelectedItem != null) SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem);
            e.Handled = true;
            break;
          case Key.Tab:
            // Only the left Shift key reverses Tab direction here.
            if (Keyboard.IsKeyDown(Key.LeftShift))
            {
              if (!SzamsorRecords.IsCurrentBeforeFirst) { SzamsorRecords.MoveCurrentToPrevious(); if (SzamsorListDataGrid.SelectedItem != null) SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem); }
            }
            else
            {
              if (!SzamsorRecords.IsCurrentAfterLast) { SzamsorRecords.MoveCurrentToNext(); if (SzamsorListDataGrid.SelectedItem != null) SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem); }
            }
            e.Handled = true;
            break;
          case Key.PageUp:
            // Moves up by one page, clamped at the first row. For example, position 30 with a page
            // of 12 gives 18, and position 5 gives max(0, -7) = 0. Convert.ToInt32 rounds the
            // fractional viewport height to the nearest whole number.
            int curpos1 = Math.Max(0, System.Convert.ToInt32(SzamsorRecords.CurrentPosition - m_SorokSzamaGridben));
            SzamsorRecords.MoveCurrentToPosition(curpos1);
            if (SzamsorListDataGrid.SelectedItem != null) SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem);
            e.Handled = true;
            break;
          case Key.PageDown:
            // ICollectionView exposes no count, so the visible rows are counted by enumerating the
            // view, which respects the filter.
            int dbsor = 0;
            foreach (EditableSzamsorRecord x in SzamsorRecords)
            {
              dbsor++;
            }
            // Moves down by one page, clamped at the last visible row. For example, 40 rows,
            // position 35 and a page of 12 give min(39, 47) = 39. With an empty view the target is
            // -1, the position before the first row.
            int curpos2 = Math.Min(dbsor - 1, System.Convert.ToInt32(SzamsorRecords.CurrentPosition + m_SorokSzamaGridben));
            SzamsorRecords.MoveCurrentToPosition(curpos2);
            if (SzamsorListDataGrid.SelectedItem != null) SzamsorListDataGrid.ScrollIntoView(SzamsorListDataGrid.SelectedItem);
            e.Handled = true;
            break;
          default:
            // Any other key on a read-only row shows the message and is swallowed, so the number
            // box never receives the keystroke. With no current row (past either end) the key passes.
            if (SzamsorRecords.CurrentItem != null && ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).CsakOlvashato)
            {
              System.Windows.MessageBox.Show("Ez a jogcím nem módosítható, a program számolja.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
              e.Handled = true;
            }
            break;
        }
      }
    }

    /// <summary>
    /// Keeps the page size in step with the grid's height after each resize.
    /// </summary>
    private void SzamsorListDataGrid_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
    {
      SetSorokSzama();
    }

    /// <summary>
    /// Makes currency moves caused by typing in the search box leave the value-cell focus alone.
    /// </summary>
    private void KeresTextBox_GotFocus(object sender, RoutedEventArgs e)
    {
      m_Keres = true;
    }

    /// <summary>
    /// After the search box loses focus, the CurrentChanged steps are repeated for the row the
    /// search landed on, so in edit mode its value cell now takes focus.
    /// </summary>
    private void KeresTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
      m_Keres = false;
      if (SzamsorRecords.CurrentItem != null)
      {
        EditableSzamsorRecord curritem = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
        ElozoMegjelenitesAllapotMent(curritem);
        if (m_InEditMode && !m_Keres)
        {
          curritem.ErtekIsFocused = true;
          SzamsorRecords.Refresh();
        }
      }
    }

    /// <summary>
    /// Stores the header and every editable row, collecting error texts instead of stopping. A
    /// failed header write still lets the rows be written, and all errors are shown together in one
    /// message at the end. No message appears on success, and the grid is not reloaded.
    /// </summary>
    private void TarolButton_Click(object sender, RoutedEventArgs e)
    {
      List<string> hibak = new List<string>();
     
      // The header gets today's date in ModiDatum and the value 3 in HibasSzamfejt, then is
      // written through SzfejMuv with the operation code 1.
      m_SzamfejtFej.ModiDatum = System.DateTime.Today;
      m_SzamfejtFej.HibasSzamfejt = 3;
      string hibauz = string.Empty;
      if (!dbclient.SzfejMuv(m_SzamfejtFej.Record, 1, ref hibauz))
      {
        hibak.Add(hibauz);
      }
      // Every loaded row is written, also those the current filter or search hides; read-only
      // rows are skipped because the program computes them.
      foreach (EditableSzamsorRecord x in m_Szamsors)
      {
        if (!x.CsakOlvashato)
        {
          // The row is identified by header date, DolgAlkId and JogcimKod; Ertek is converted to
          // decimal for the data provider.
          Szamsor s = new Szamsor() { fej_datum = x.FejDatum, dolg_alk_id = x.DolgAlkId, jogcimkod = x.JogcimKod, ertek = (decimal)x.Ertek };
          // hibauz is passed by ref, so it is cleared per row to keep one row's error text from
          // carrying over to the next.
          hibauz = string.Empty;
          // A zero value on a row that already exists goes through SzamsorMuv with 2, and a zero
          // value on a row that does not exist writes nothing. A non-zero value uses 1 when the
          // row exists and 0 when it does not, so zero values are never written as rows.
          if (x.Ertek==0)
          {
            if (dbclient.SzamsorExists(s))
            {
              if (!dbclient.SzamsorMuv(s, 2, ref hibauz))
              {
                hibak.Add(hibauz);
              }
            }
          }
          else
          {
            if (dbclient.SzamsorExists(s))
            {
              if (!dbclient.SzamsorMuv(s, 1, ref hibauz))
              {
                hibak.Add(hibauz);
              }
            }
            else
            {
              if (!dbclient.SzamsorMuv(s, 0, ref hibauz))
              {
                hibak.Add(hibauz);
              }
            }
          }
        }
      }
      if (hibak.Count > 0)
      {
        System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + string.Join(Environment.NewLine, hibak), "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
      }
    }

    private void MegsemButton_Click(object sender, RoutedEventArgs e)
    {

    }

    /// <summary>
    /// Rebuilds the row list for the header's DolgAlkId, FejDatum and AlkAzon, then re-applies sort
    /// and filter and chooses the current row. aktrec is matched by JogcimKod, since every load
    /// creates new row objects.
    /// </summary>
    private void LoadDataToGrid(EditableSzamsorRecord aktrec)
    {
      // Clearing rather than replacing the collection keeps the existing default view attached to
      // it.
      m_Szamsors.Clear();
      // Called with true on the shared parameter object before the rows are fetched, on every
      // load.
      m_BerPar.DolgSzamsorlevalogat(true);
      List<SzamsorMegjelAdat> fejtek = dbclient.GetAllSzamsorMegjelAdatForSzamfejt(m_SzamfejtFej.DolgAlkId, m_SzamfejtFej.FejDatum, m_SzamfejtFej.AlkAzon, m_Szures);
      foreach (SzamsorMegjelAdat x in fejtek)
      {
        EditableSzamsorRecord ujsor = new EditableSzamsorRecord(dbclient, x);
        ujsor.InEditMode = m_InEditMode;
        // Remembers the loaded value; the edit-mode filter uses it to keep rows that had a value
        // when loaded.
        ujsor.EredetiErtek = ujsor.Ertek;
        ujsor.Kezi = m_SzamfejtFej.Kezi;
        // With MegjelFelhaszn equal to 1 the row is visible unless the user hid it
        // (FelhasznaloLetitotta), and it is always active. Otherwise an empty Lathato makes it
        // visible and active, and a non-empty one is evaluated as an expression.
        if (ujsor.MegjelFelhaszn == 1)
        {
          if (ujsor.FelhasznaloLetitotta)
            ujsor.JogcimIsLathato = false;
          else
            ujsor.JogcimIsLathato = true;
          ujsor.AktivJogcim = true;
        }
        else
        {
          if (string.IsNullOrWhiteSpace(ujsor.Lathato)) { ujsor.JogcimIsLathato = true; ujsor.AktivJogcim = true; }
          else
          {
            // The shared evaluator's Kifejezes is overwritten for each row, so after the load it
            // holds the last evaluated row's expression.
            this.m_kifKiert.Kifejezes = ujsor.Lathato;
            KifejezesKiertekeloLib.Ertek res = m_kifKiert.Kiertekeles();
            // Integer and fractional results show the row when non-zero, so 0 hides it and 0.5
            // shows it; a logical result is used as is. A null result shows the row. A result of
            // any other type leaves JogcimIsLathato as the row was constructed.
            if (res!=null)
            {
              if (res.ErtekTipus==ErtekTipus.Egesz)
                ujsor.JogcimIsLathato = res.EgeszErtek != 0;
              else if (res.ErtekTipus == ErtekTipus.Tort)
                ujsor.JogcimIsLathato = res.LebegopontosErtek != 0;
              else if (res.ErtekTipus == ErtekTipus.Logikai)
                ujsor.JogcimIsLathato = res.LogikaiErtek;
            }
            else
            {
              ujsor.JogcimIsLathato = true;
            }
            // AktivJogcim follows the evaluated visibility in this branch.
            ujsor.AktivJogcim = ujsor.JogcimIsLathato;
          }
        }
        m_Szamsors.Add(ujsor);
      }
      // GetDefaultView returns the same view object for the same collection, so this mainly
      // re-raises the property notification; the sort and filter installed earlier stay on it.
      SzamsorRecords = CollectionViewSource.GetDefaultView(m_Szamsors);
      SzamsorRecords.Refresh();
      // Sort and filter are applied before positioning, so the positions below refer to the
      // sorted, filtered order.
      SetOrder();
      // Order of choice: the last row when m_Vegere is set, the first row when nothing was current
      // before, otherwise the row with the same JogcimKod. If that code is not among the visible
      // rows, for example because it is filtered out, the first row is used.
      if (m_Vegere)
      {
        SzamsorRecords.MoveCurrentToLast();
      }
      else
      {
        if (aktrec == null)
          SzamsorRecords.MoveCurrentToFirst();
        else
        {
          bool megtalalt = false;
          foreach (EditableSzamsorRecord x in SzamsorRecords)
          {
            if (x.JogcimKod == aktrec.JogcimKod)
            {
              SzamsorRecords.MoveCurrentTo(x);
              megtalalt = true;
              break;
            }
          }
          if (!megtalalt)
            SzamsorRecords.MoveCurrentToFirst();
        }
      }
      // In edit mode, currency walks forward to the first editable row and marks its value cell
      // for focus. If none is found, the view ends after the last row with no current item. The
      // edit-mode filter already hides read-only rows, so usually the first check succeeds.
      if (m_InEditMode && !m_Keres)
      {
        while (SzamsorRecords.CurrentItem != null)
        {
          if (!((EditableSzamsorRecord)SzamsorRecords.CurrentItem).CsakOlvashato)
          {
            ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).ErtekIsFocused = true;
            break;
          }
          SzamsorRecords.MoveCurrentToNext();
        }
        // Refresh makes the item templates read the new ErtekIsFocused value.
        SzamsorRecords.Refresh();
      }
      if (SzamsorRecords.CurrentItem != null)
        SzamsorListDataGrid.ScrollIntoView(SzamsorRecords.CurrentItem);
    }

    /// <summary>
    /// Opens the breakdown window for the current row, but only when Jogszamrog is 1 or 2 and the
    /// row has a formula (Keplet); each other case shows its own information message.
    /// </summary>
    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
      EditableSzamsorRecord sze = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
      if (sze.Jogszamrog == 1 || sze.Jogszamrog == 2)
      {
        if (!string.IsNullOrEmpty(sze.Keplet))
        {
          // The window receives the header's AlkAzon and the shared m_BerPar along with the row.
          SzamFejtErtekKibontWindow q = new SzamFejtErtekKibontWindow(dbclient,sze, SzamfejtFejRecord.AlkAzon, m_BerPar);
          q.Owner = Window.GetWindow(this);
          q.WindowTitle = "Jogcím kibontása";
          q.ShowDialog();
        }
        else
        {
          System.Windows.MessageBox.Show("Nincs képlet megadva a jogcímhez.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
        }
      }
      else
      {
        System.Windows.MessageBox.Show("Nem számolt jogcím.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
      }
    }

    /// <summary>
    /// Sets up a custom parameter for this row's employee. When none exists yet, the user is asked;
    /// on yes, existing custom parameters for the same year, AlkKar and JogcimKod are offered for
    /// reuse. Picking one links it at once and returns. In every other yes case the code falls
    /// through to edit a copy of the current parameter in EgyediParameterPopop, and eparwind_Closed
    /// stores it.
    /// </summary>
    private void MenuItem_Click_1(object sender, RoutedEventArgs e)
    {
      EditableSzamsorRecord sze = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
      bool ok = true;
      string hibauz = string.Empty;
      if (sze.Jogszamrog == 1 || sze.Jogszamrog == 2)
      {
        bool eparemg = false;
        // Returns the parameter now in force for this employee and code; eparemg comes back true
        // when the employee already has a custom one.
        Parameter eredpar = dbclient.GetEgyediParameter(sze.DolgAlkId, sze.FejDatum, sze.JogcimKod, sze.AlkKar, ref eparemg);
        if (!eparemg)
        {
          // When the user answers Cancel, ok stays false and no dialog opens below.
          ok = System.Windows.MessageBox.Show("Ennek a dolgozónak ehhez a jogcíméhez még nem rendelt egyedi paraméterezést. Amennyiben el szeretne térni az Pribelio paraméterezésétől, azt itt meg teheti." + Environment.NewLine +
            "Szeretne egyedi paramétert beállítani a dolgozó ezen jogcíméhez?", "Kérdés", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK;
          if (ok)
          {
            List<EgyediParameter> eparlist = dbclient.GetAllEgyediParForAlkJogcim(Convert.ToInt16(sze.FejDatum.Year), sze.AlkKar, sze.JogcimKod);
            if (eparlist != null)
            {
              if (eparlist.Count > 0)
              {
                EgyediParameterValasztPopup wgep = new EgyediParameterValasztPopup(dbclient, Convert.ToInt16(sze.FejDatum.Year), sze.AlkKar, sze.JogcimKod, eparlist);
                bool? eredeplg = wgep.ShowDialog();
                if (eredeplg == true)
                {
                  if (wgep.EgyediParameterRecords.CurrentItem != null)
                  {
                    DolgalkParam dp = new DolgalkParam();
                    dp.dolg_alk_id = sze.DolgAlkId;
                    dp.egyedipar_azon = ((EditableBerParameterRecord)wgep.EgyediParameterRecords.CurrentItem).EgyediparAzon;
                    // Links the chosen existing parameter to the employee, then updates the row's
                    // id and re-reads the three mirrored flags from it.
                    if (dbclient.DolgalkParamMuv(dp, 0, ref hibauz))
                    {
                      ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon = dp.egyedipar_azon;
                      EgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParameterezes;
                      AlkEgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParameterezes;
                      Nullazott = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott == (short)1;
                      System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. A módosítás befolyással van a dolgozó számfejtésére, kérem számoltassa újra az adatokat.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    }
                    else
                    {
                      System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                    // Returns after any attempt with a selected item, success or not, so the
                    // editing dialog below does not open as well.
                    return;
                  }
                }
              }
            }
          }
        }
        // The dialog edits a new Parameter built field by field from eredpar.
        Parameter pp = new Parameter();
        pp.alk_kar = eredpar.alk_kar;
        pp.ev = eredpar.ev;
        pp.jogcimkod = eredpar.jogcimkod;
        pp.par_keplet = eredpar.par_keplet;
        pp.par_emax = eredpar.par_emax;
        pp.par_emaxosszeg = eredpar.par_emaxosszeg;
        pp.par_hmax = eredpar.par_hmax;
        pp.par_hmaxosszeg = eredpar.par_hmaxosszeg;
        pp.par_hmin = eredpar.par_hmin;
        pp.par_hminosszeg = eredpar.par_hminosszeg;
        EditableBerParameterRecord ebpr = new EditableBerParameterRecord(dbclient, pp, m_kifKiert);
        // Tells eparwind_Closed whether to create a new custom parameter or update the one the
        // employee already has.
        ebpr.UjParameter = !eparemg;
        if (ok)
        {
          EgyediParameterPopop egp = new EgyediParameterPopop(dbclient, sze, ebpr, false);
          egp.Owner = Window.GetWindow(this);
          egp.WindowTitle = "Jogcím egyedi paraméterezése";
          // Storing happens in eparwind_Closed, which reads the current row again when the dialog
          // closes.
          egp.Closed += new EventHandler(eparwind_Closed);
          egp.ShowDialog();
        }
      }
      else
      {
        System.Windows.MessageBox.Show("Egyedi paraméterezés csak számolt vagy számolt de módosítható jogcímekhez állítható be.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
      }
    }

    /// <summary>
    /// Writes the dialog's result only when it closed with DialogResult true, and detaches itself
    /// first. Any exception in the writes is caught and its text shown in an error message. Every
    /// branch copies the same nine fields from BerParRecord, turning the three Van... flags into 1
    /// or 0.
    /// </summary>
    private void eparwind_Closed(object sender, EventArgs e)
    {
      try
      {
        string hibakodok = string.Empty;
        EgyediParameterPopop egp = sender as EgyediParameterPopop;
        if (egp != null)
        {
          egp.Closed -= new EventHandler(eparwind_Closed);
          if (egp.DialogResult.HasValue && egp.DialogResult.Value)
          {
            // A new parameter is inserted with EgyediParameterMuv using 0, then linked to the
            // header's employee. The link uses the egyedipar_azon read back from epar after the
            // insert call.
            if (egp.BerParRecord.UjParameter)
            {
              EgyediParameter epar = new EgyediParameter();
              epar.alk_kar = egp.BerParRecord.AlkKar;
              epar.ev = egp.BerParRecord.Ev;
              epar.jogcimkod = egp.BerParRecord.JogcimKod;
              epar.par_keplet = egp.BerParRecord.ParKeplet;
              epar.par_hmin = egp.BerParRecord.VanHaviMinimum ? (short)1 : (short)0;
              epar.par_hminosszeg = egp.BerParRecord.HaviMinimum;
              epar.par_emax = egp.BerParRecord.VanEvesMaximum ? (short)1 : (short)0;
              epar.par_emaxosszeg = egp.BerParRecord.EvesMaximum;
              epar.par_hmax = egp.BerParRecord.VanHaviMaximum ? (short)1 : (short)0;
              epar.par_hmaxosszeg = egp.BerParRecord.HaviMaximum;
              if (dbclient.EgyediParameterMuv(epar, 0, ref hibakodok))
              {
                DolgalkParam dp = new DolgalkParam();
                dp.dolg_alk_id = m_SzamfejtFej.DolgAlkId;
                dp.egyedipar_azon = epar.egyedipar_azon;
                if (dbclient.DolgalkParamMuv(dp, 0, ref hibakodok))
                {
                  ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon = dp.egyedipar_azon;
                  EgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParameterezes;
                  AlkEgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParameterezes;
                  Nullazott = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott == (short)1;
                  System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént.  A módosítás befolyással van a dolgozó számfejtésére, kérem számoltassa újra az adatokat.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
                else
                {
                  System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
              }
              else
              {
                System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
              }
            }
            else
            {
              // For an existing parameter, this lists other employees that share the same id to
              // decide how far an update should reach.
              List<string> dolgnevek = dbclient.GetDolgNevekForEgyedipar(m_SzamfejtFej.DolgAlkId, ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon);
              // When nobody else uses it, the record is updated in place with the operation code
              // 1.
              if (dolgnevek == null || dolgnevek.Count == 0)
              {
                EgyediParameter epar = new EgyediParameter();
                epar.egyedipar_azon = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon;
                epar.alk_kar = egp.BerParRecord.AlkKar;
                epar.ev = egp.BerParRecord.Ev;
                epar.jogcimkod = egp.BerParRecord.JogcimKod;
                epar.par_keplet = egp.BerParRecord.ParKeplet;
                epar.par_hmin = egp.BerParRecord.VanHaviMinimum ? (short)1 : (short)0;
                epar.par_hminosszeg = egp.BerParRecord.HaviMinimum;
                epar.par_emax = egp.BerParRecord.VanEvesMaximum ? (short)1 : (short)0;
                epar.par_emaxosszeg = egp.BerParRecord.EvesMaximum;
                epar.par_hmax = egp.BerParRecord.VanHaviMaximum ? (short)1 : (short)0;
                epar.par_hmaxosszeg = egp.BerParRecord.HaviMaximum;
                if (dbclient.EgyediParameterMuv(epar, 1, ref hibakodok))
                {
                  System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. A módosítás befolyással van a dolgozó számfejtésére, kérem számoltassa újra az adatokat.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
                else
                {
                  System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
              }
              else
              {
                string ez = "Ez az egyedi paraméterezés a következő dolgozókhoz is hozzá van rendelve: " + Environment.NewLine;
                foreach (string x in dolgnevek)
                {
                  ez += x + Environment.NewLine;
                }
                ez += "Az ő paraméterezésüket is megváltoztassam? Amennyiben a mégse gombot választja a módosítás csak az aktuális dolgozó egyedi paraméterezését értinti.";
                // OK updates the shared record for everyone listed. Cancel instead stores a new
                // copy, then swaps the employee's link: DolgalkParamMuv with 2 on the old id and
                // with 0 on the new id.
                if (System.Windows.MessageBox.Show(ez, "Kérdés", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
                {
                  EgyediParameter epar = new EgyediParameter();
                  epar.egyedipar_azon = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon;
                  epar.alk_kar = egp.BerParRecord.AlkKar;
                  epar.ev = egp.BerParRecord.Ev;
                  epar.jogcimkod = egp.BerParRecord.JogcimKod;
                  epar.par_keplet = egp.BerParRecord.ParKeplet;
                  epar.par_hmin = egp.BerParRecord.VanHaviMinimum ? (short)1 : (short)0;
                  epar.par_hminosszeg = egp.BerParRecord.HaviMinimum;
                  epar.par_emax = egp.BerParRecord.VanEvesMaximum ? (short)1 : (short)0;
                  epar.par_emaxosszeg = egp.BerParRecord.EvesMaximum;
                  epar.par_hmax = egp.BerParRecord.VanHaviMaximum ? (short)1 : (short)0;
                  epar.par_hmaxosszeg = egp.BerParRecord.HaviMaximum;
                  if (dbclient.EgyediParameterMuv(epar, 1, ref hibakodok))
                  {
                    System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. " + ez + Environment.NewLine + "Kérem amennyiben már készített számfejtést ezen dolgozóknak számoltassa újra az adatokat", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                  }
                  else
                  {
                    System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                  }
                }
                else
                {
                  EgyediParameter epar = new EgyediParameter();
                  epar.alk_kar = egp.BerParRecord.AlkKar;
                  epar.ev = egp.BerParRecord.Ev;
                  epar.jogcimkod = egp.BerParRecord.JogcimKod;
                  epar.par_keplet = egp.BerParRecord.ParKeplet;
                  epar.par_hmin = egp.BerParRecord.VanHaviMinimum ? (short)1 : (short)0;
                  epar.par_hminosszeg = egp.BerParRecord.HaviMinimum;
                  epar.par_emax = egp.BerParRecord.VanEvesMaximum ? (short)1 : (short)0;
                  epar.par_emaxosszeg = egp.BerParRecord.EvesMaximum;
                  epar.par_hmax = egp.BerParRecord.VanHaviMaximum ? (short)1 : (short)0;
                  epar.par_hmaxosszeg = egp.BerParRecord.HaviMaximum;
                  if (dbclient.EgyediParameterMuv(epar, 0, ref hibakodok))
                  {
                    DolgalkParam dp = new DolgalkParam();
                    dp.dolg_alk_id = m_SzamfejtFej.DolgAlkId;
                    dp.egyedipar_azon = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon;
                    if (dbclient.DolgalkParamMuv(dp, 2, ref hibakodok))
                    {
                      DolgalkParam dp2 = new DolgalkParam();
                      dp2.dolg_alk_id = m_SzamfejtFej.DolgAlkId;
                      dp2.egyedipar_azon = epar.egyedipar_azon;
                      if (dbclient.DolgalkParamMuv(dp2, 0, ref hibakodok))
                      {
                        ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon = dp2.egyedipar_azon;
                        EgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParameterezes;
                        AlkEgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParameterezes;
                        Nullazott = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott == (short)1;
                        System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént.  A módosítás befolyással van a dolgozó számfejtésére, kérem számoltassa újra az adatokat.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                      }
                      else
                      {
                        System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                      }
                    }
                    else
                    {
                      System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                  }
                  else
                  {
                    System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ew)
      {
        System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + ew.ToString(), "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
      }
    }

    /// <summary>
    /// Ends the employee-level custom parameter for the current row after confirmation. On success
    /// the row's id becomes 0, and the AlkKar-level id is fetched again for the row's date, code
    /// and AlkKar before the flags are mirrored.
    /// </summary>
    private void MenuItem_Click_2(object sender, RoutedEventArgs e)
    {
      EditableSzamsorRecord sze = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
      bool kerdes = System.Windows.MessageBox.Show("Biztos, hogy meg szeretné szüntetni a dolgozó ezen jogcímének egyedi paraméterezését?", "Kérdés", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK;
      if (kerdes)
      {
        DolgalkParam dp = new DolgalkParam();
        dp.dolg_alk_id = sze.DolgAlkId;
        dp.egyedipar_azon = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon;
        string hibauz = string.Empty;
        if (dbclient.DolgalkParamMuv(dp, 2, ref hibauz))
        {
          sze.EgyediParAzon = 0;
          EgyediParam = sze.EgyediParameterezes;
          sze.AlkalmazasEgyediParAzon = dbclient.GetEgyediParAzonforAlk(sze.FejDatum, sze.JogcimKod, sze.AlkKar);
          AlkEgyediParam = sze.AlkalmazasEgyediParameterezes;
          Nullazott = sze.Nullazott == (short)1;
          System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént.  A módosítás befolyással van a dolgozó számfejtésére, kérem számoltassa újra az adatokat.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
        }
        else
        {
          System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }
      }
    }

    /// <summary>
    /// Opens the notes window for the current row; Mpop_Closed records afterwards whether a note
    /// exists.
    /// </summary>
    private void MenuItem_Click_3(object sender, RoutedEventArgs e)
    {
      if (SzamsorRecords.CurrentItem != null)
      {
        EditableSzamsorRecord sze = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
        SzamsorMegjegyzesPopup swin = new SzamsorMegjegyzesPopup(dbclient, sze.DolgAlkId, sze.FejDatum, sze.JogcimKod);
        swin.Closed += new EventHandler(Mpop_Closed);
        swin.WindowTitle = sze.JogcimMegnev + " megjegyzés";
        swin.ShowDialog();
      }
    }

    /// <summary>
    /// Sets the row's Megjegyzes to 1 or 0 from VanMegj on every close and refreshes the view so
    /// the row's note marker updates.
    /// </summary>
    private void Mpop_Closed(object sender, EventArgs e)
    {
      SzamsorMegjegyzesPopup swin = sender as SzamsorMegjegyzesPopup;
      if (swin != null)
      {
        swin.Closed -= new EventHandler(Mpop_Closed);
        if (SzamsorRecords.CurrentItem != null)
        {
          ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Megjegyzes = swin.VanMegj ? (short)1 : (short)0;
          SzamsorRecords.Refresh();
        }
      }
    }

    /// <summary>
    /// Copies the current row's parameter flags into the bound properties. Currency entry is
    /// allowed only for an editable row whose JogcimLogikai is 0, and only when it is LehetDeviza
    /// or its header date's year is before prgvar.EUValtEv.
    /// </summary>
    private void SzamsorListDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      if (SzamsorRecords.CurrentItem != null)
      {
        EgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParameterezes;
        AlkEgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParameterezes;
        Nullazott = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott == (short)1;
        RogzithetDevizat = (!((EditableSzamsorRecord)SzamsorRecords.CurrentItem).CsakOlvashato && ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).JogcimLogikai == 0 && (((EditableSzamsorRecord)SzamsorRecords.CurrentItem).LehetDeviza || ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).FejDatum.Year < prgvar.EUValtEv));
      }
    }

    /// <summary>
    /// While Alt is held, WPF reports the pressed key in SystemKey rather than Key, which is why
    /// that is switched on. Alt+T and Alt+S raise a click on TarolButton or MegsemButton, but only
    /// when the button is enabled.
    /// </summary>
    private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
      {
        switch (e.SystemKey)
        {
          case Key.T:
            if (TarolButton.IsEnabled)
            {
              if (TarolButton.IsEnabled) TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
            }
            break;
          case Key.S:
            if (MegsemButton.IsEnabled)
            {
              MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, MegsemButton));
            }
            break;
          default:
            break;
        }
      }
    }

    /// <summary>
    /// The same flow as MenuItem_Click_1, but at AlkKar level: employee id 0 is passed to the
    /// lookup and to the link, and the result lands in AlkalmazasEgyediParAzon. The dialog is
    /// opened with true, and its close is handled by eparwindalk_Closed.
    /// </summary>
    private void MenuItem_Click_4(object sender, RoutedEventArgs e)
    {
      EditableSzamsorRecord sze = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
      bool ok = true;
      string hibauz = string.Empty;

      if (sze.Jogszamrog == 1 || sze.Jogszamrog == 2)
      {
        bool eparemg = false;
        Parameter eredpar = dbclient.GetEgyediParameter(0, sze.FejDatum, sze.JogcimKod, sze.AlkKar, ref eparemg);
        if (!eparemg)
        {
          ok = System.Windows.MessageBox.Show("A(z) " + sze.AlkKar + " alkalmazás módban a " + sze.JogcimKod + " jogcímhez még nem rendelt egyedi paraméterezést. Amennyiben el szeretne térni az Pribelio paraméterezésétől, azt itt meg teheti." + Environment.NewLine +
            "Szeretne egyedi paramétert beállítani a(z) " + sze.AlkKar + " alkalmazás mód " + sze.JogcimKod + "jogcíméhez?", "Kérdés", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK;
          if (ok)
          {
            List<EgyediParameter> eparlist = dbclient.GetAllEgyediParForAlkJogcim(Convert.ToInt16(sze.FejDatum.Year), sze.AlkKar, sze.JogcimKod);
            if (eparlist != null)
            {
              if (eparlist.Count > 0)
              {
                EgyediParameterValasztPopup wgep = new EgyediParameterValasztPopup(dbclient, Convert.ToInt16(sze.FejDatum.Year), sze.AlkKar, sze.JogcimKod, eparlist);
                bool? eredeplg = wgep.ShowDialog();
                if (eredeplg == true)
                {
                  if (wgep.EgyediParameterRecords.CurrentItem != null)
                  {
                    DolgalkParam dp = new DolgalkParam();
                    dp.dolg_alk_id = 0;
                    dp.egyedipar_azon = ((EditableBerParameterRecord)wgep.EgyediParameterRecords.CurrentItem).EgyediparAzon;
                    if (dbclient.DolgalkParamMuv(dp, 0, ref hibauz))
                    {
                      ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParAzon = dp.egyedipar_azon;
                      EgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParameterezes;
                      AlkEgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParameterezes;
                      Nullazott = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott == (short)1;
                      System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. A módosítás befolyással van az összes " + sze.AlkKar + " alkalmazás módban foglalkoztatott dolgozó számfejtésére. Amennyiben már elkészítette a számfejtésüket kérem számoltassa újra.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    }
                    else
                    {
                      System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                    // Returns after any attempt with a selected item, as in MenuItem_Click_1, so
                    // no editing dialog follows.
                    return;
                  }
                }
              }
            }
          }
        }
        Parameter pp = new Parameter();
        pp.alk_kar = eredpar.alk_kar;
        pp.ev = eredpar.ev;
        pp.jogcimkod = eredpar.jogcimkod;
        pp.par_keplet = eredpar.par_keplet;
        pp.par_emax = eredpar.par_emax;
        pp.par_emaxosszeg = eredpar.par_emaxosszeg;
        pp.par_hmax = eredpar.par_hmax;
        pp.par_hmaxosszeg = eredpar.par_hmaxosszeg;
        pp.par_hmin = eredpar.par_hmin;
        pp.par_hminosszeg = eredpar.par_hminosszeg;
        EditableBerParameterRecord ebpr = new EditableBerParameterRecord(dbclient, pp, m_kifKiert);
        ebpr.UjParameter = !eparemg;
        if (ok)
        {
          EgyediParameterPopop egp = new EgyediParameterPopop(dbclient, sze, ebpr,true);
          egp.Owner = Window.GetWindow(this);
          egp.WindowTitle = "Jogcím egyedi paraméterezése";
          egp.Closed += new EventHandler(eparwindalk_Closed);
          egp.ShowDialog();
        }
      }
      else
      {
        System.Windows.MessageBox.Show("Alkalmazás módra vonatkozó egyedi paraméterezés csak számolt vagy számolt de módosítható jogcímekhez állítható be.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
      }
    }

    /// <summary>
    /// Ends the AlkKar-level custom parameter for the current row's JogcimKod after confirmation,
    /// by calling DolgalkParamMuv with 2 and employee id 0, then clears the row's
    /// AlkalmazasEgyediParAzon.
    /// </summary>
    private void MenuItem_Click_5(object sender, RoutedEventArgs e)
    {
      EditableSzamsorRecord sze = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
      bool kerdes = System.Windows.MessageBox.Show("Biztos, hogy meg szeretné szüntetni a(z)" + sze.AlkKar + " alkalmazás mód " + sze.JogcimKod + " jogcímének egyedi paraméterezését?", "Kérdés", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK;
      if (kerdes)
      {
        DolgalkParam dp = new DolgalkParam();
        dp.dolg_alk_id = 0;
        dp.egyedipar_azon = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParAzon;
        string hibauz = string.Empty;
        if (dbclient.DolgalkParamMuv(dp, 2, ref hibauz))
        {
          ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParAzon = 0;
          AlkEgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParameterezes;
          EgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParameterezes;
          Nullazott = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott == (short)1;
          System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. A módosítás befolyással van az összes " + sze.AlkKar + " alkalmazás módban foglalkoztatott dolgozó számfejtésére. Amennyiben már elkészítette a számfejtésüket kérem számoltassa újra.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
        }
        else
        {
          System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }
      }
    }

    /// <summary>
    /// Mirror of eparwind_Closed for AlkKar-level parameters. Every link uses employee id 0 and the
    /// row's AlkalmazasEgyediParAzon, and the messages name the AlkKar from the dialog's record.
    /// </summary>
    private void eparwindalk_Closed(object sender, EventArgs e)
    {
      try
      {
        string hibakodok = string.Empty;
        EgyediParameterPopop egp = sender as EgyediParameterPopop;
        if (egp != null)
        {
          egp.Closed -= new EventHandler(eparwindalk_Closed);
          if (egp.DialogResult.HasValue && egp.DialogResult.Value)
          {
            if (egp.BerParRecord.UjParameter)
            {
              EgyediParameter epar = new EgyediParameter();
              epar.alk_kar = egp.BerParRecord.AlkKar;
              epar.ev = egp.BerParRecord.Ev;
              epar.jogcimkod = egp.BerParRecord.JogcimKod;
              epar.par_keplet = egp.BerParRecord.ParKeplet;
              epar.par_hmin = egp.BerParRecord.VanHaviMinimum ? (short)1 : (short)0;
              epar.par_hminosszeg = egp.BerParRecord.HaviMinimum;
              epar.par_emax = egp.BerParRecord.VanEvesMaximum ? (short)1 : (short)0;
              epar.par_emaxosszeg = egp.BerParRecord.EvesMaximum;
              epar.par_hmax = egp.BerParRecord.VanHaviMaximum ? (short)1 : (short)0;
              epar.par_hmaxosszeg = egp.BerParRecord.HaviMaximum;
              if (dbclient.EgyediParameterMuv(epar, 0, ref hibakodok))
              {
                DolgalkParam dp = new DolgalkParam();
                dp.dolg_alk_id = 0;
                dp.egyedipar_azon = epar.egyedipar_azon;
                if (dbclient.DolgalkParamMuv(dp, 0, ref hibakodok))
                {
                  ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParAzon = dp.egyedipar_azon;
                  EgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParameterezes;
                  AlkEgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParameterezes;
                  Nullazott = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott == (short)1;
                  System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. A módosítás befolyással van az összes " + egp.BerParRecord.AlkKar + " alkalmazás módban foglalkoztatott dolgozó számfejtésére. Amennyiben már elkészítette a számfejtésüket kérem számoltassa újra.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
                else
                {
                  System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
              }
              else
              {
                System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
              }
            }
            else
            {
              // Lists employees sharing the AlkKar-level parameter; an empty or null list means
              // the record is updated in place.
              List<string> dolgnevek = dbclient.GetDolgNevekForEgyedipar(0, ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParAzon);
              if (dolgnevek == null || dolgnevek.Count == 0)
              {
                EgyediParameter epar = new EgyediParameter();
                epar.egyedipar_azon = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParAzon;
                epar.alk_kar = egp.BerParRecord.AlkKar;
                epar.ev = egp.BerParRecord.Ev;
                epar.jogcimkod = egp.BerParRecord.JogcimKod;
                epar.par_keplet = egp.BerParRecord.ParKeplet;
                epar.par_hmin = egp.BerParRecord.VanHaviMinimum ? (short)1 : (short)0;
                epar.par_hminosszeg = egp.BerParRecord.HaviMinimum;
                epar.par_emax = egp.BerParRecord.VanEvesMaximum ? (short)1 : (short)0;
                epar.par_emaxosszeg = egp.BerParRecord.EvesMaximum;
                epar.par_hmax = egp.BerParRecord.VanHaviMaximum ? (short)1 : (short)0;
                epar.par_hmaxosszeg = egp.BerParRecord.HaviMaximum;
                if (dbclient.EgyediParameterMuv(epar, 1, ref hibakodok))
                {
                  System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. A módosítás befolyással van az összes " + egp.BerParRecord.AlkKar + " alkalmazás módban foglalkoztatott dolgozó számfejtésére. Amennyiben már elkészítette a számfejtésüket kérem számoltassa újra.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
                else
                {
                  System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
              }
              else
              {
                string ez = "Ez az egyedi paraméterezés a következő dolgozókhoz is hozzá van rendelve: " + Environment.NewLine;
                foreach (string x in dolgnevek)
                {
                  ez += x + Environment.NewLine;
                }
                ez += "Az ő paraméterezésüket is megváltoztassam? Amennyiben a mégse gombot választja a módosítás csak az alkalmazás mód felsoroláson kívüli többi dolgozójának egyedi paraméterezését értinti.";
                // Cancel stores a new copy and moves the id-0 link from the old parameter to the
                // copy, the same swap as the employee-level handler.
                if (System.Windows.MessageBox.Show(ez, "Kérdés", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
                {
                  EgyediParameter epar = new EgyediParameter();
                  epar.egyedipar_azon = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParAzon;
                  epar.alk_kar = egp.BerParRecord.AlkKar;
                  epar.ev = egp.BerParRecord.Ev;
                  epar.jogcimkod = egp.BerParRecord.JogcimKod;
                  epar.par_keplet = egp.BerParRecord.ParKeplet;
                  epar.par_hmin = egp.BerParRecord.VanHaviMinimum ? (short)1 : (short)0;
                  epar.par_hminosszeg = egp.BerParRecord.HaviMinimum;
                  epar.par_emax = egp.BerParRecord.VanEvesMaximum ? (short)1 : (short)0;
                  epar.par_emaxosszeg = egp.BerParRecord.EvesMaximum;
                  epar.par_hmax = egp.BerParRecord.VanHaviMaximum ? (short)1 : (short)0;
                  epar.par_hmaxosszeg = egp.BerParRecord.HaviMaximum;
                  if (dbclient.EgyediParameterMuv(epar, 1, ref hibakodok))
                  {
                    System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. A módosítás befolyással van az összes " + egp.BerParRecord.AlkKar + " alkalmazás módban foglalkoztatott dolgozó számfejtésére. Amennyiben már elkészítette a számfejtésüket kérem számoltassa újra.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                  }
                  else
                  {
                    System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                  }
                }
                else
                {
                  EgyediParameter epar = new EgyediParameter();
                  epar.alk_kar = egp.BerParRecord.AlkKar;
                  epar.ev = egp.BerParRecord.Ev;
                  epar.jogcimkod = egp.BerParRecord.JogcimKod;
                  epar.par_keplet = egp.BerParRecord.ParKeplet;
                  epar.par_hmin = egp.BerParRecord.VanHaviMinimum ? (short)1 : (short)0;
                  epar.par_hminosszeg = egp.BerParRecord.HaviMinimum;
                  epar.par_emax = egp.BerParRecord.VanEvesMaximum ? (short)1 : (short)0;
                  epar.par_emaxosszeg = egp.BerParRecord.EvesMaximum;
                  epar.par_hmax = egp.BerParRecord.VanHaviMaximum ? (short)1 : (short)0;
                  epar.par_hmaxosszeg = egp.BerParRecord.HaviMaximum;
                  if (dbclient.EgyediParameterMuv(epar, 0, ref hibakodok))
                  {
                    DolgalkParam dp = new DolgalkParam();
                    dp.dolg_alk_id = 0;
                    dp.egyedipar_azon = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParAzon;
                    if (dbclient.DolgalkParamMuv(dp, 2, ref hibakodok))
                    {
                      DolgalkParam dp2 = new DolgalkParam();
                      dp2.dolg_alk_id = 0;
                      dp2.egyedipar_azon = epar.egyedipar_azon;
                      if (dbclient.DolgalkParamMuv(dp2, 0, ref hibakodok))
                      {
                        ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParAzon = dp2.egyedipar_azon;
                        AlkEgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParameterezes;
                        EgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParameterezes;
                        Nullazott = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott == (short)1;
                        System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. A módosítás befolyással van az összes " + egp.BerParRecord.AlkKar + " alkalmazás módban foglalkoztatott dolgozó számfejtésére. Amennyiben már elkészítette a számfejtésüket kérem számoltassa újra.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                      }
                      else
                      {
                        System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                      }
                    }
                    else
                    {
                      System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                  }
                  else
                  {
                    System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibakodok, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ew)
      {
        System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + ew.ToString(), "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
      }
    }

    /// <summary>
    /// Zeroes the current row's code for this employee. It inserts a custom parameter with formula
    /// "0", all limits off and their amounts null, and nullazott 1, then links it to the employee.
    /// On success the row's Nullazott and EgyediParAzon are updated before the flags are mirrored.
    /// </summary>
    private void MenuItem_Click_6(object sender, RoutedEventArgs e)
    {
      EditableSzamsorRecord sze = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
      string hibauz = string.Empty;
      string kerdes = "Biztos, hogy nullázni szeretné a felhasználó " + sze.JogcimKod + " jogcímét?";
      if (System.Windows.MessageBox.Show(kerdes, "Kérdés", System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.OK)
      {
        EgyediParameter epar = new EgyediParameter();
        epar.alk_kar = sze.AlkKar;
        epar.ev = Convert.ToInt16(sze.FejDatum.Year);
        epar.jogcimkod = sze.JogcimKod;
        epar.par_keplet = "0";
        epar.par_hmin = (short)0;
        epar.par_hminosszeg = null;
        epar.par_emax = (short)0;
        epar.par_emaxosszeg = null;
        epar.par_hmax = (short)0;
        epar.par_hmaxosszeg = null;
        epar.nullazott = 1;
        if (dbclient.EgyediParameterMuv(epar, 0, ref hibauz))
        {
          DolgalkParam dp = new DolgalkParam();
          dp.dolg_alk_id = sze.DolgAlkId;
          dp.egyedipar_azon = epar.egyedipar_azon;
          if (dbclient.DolgalkParamMuv(dp, 0, ref hibauz))
          {
            ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott = 1;
            ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon = dp.egyedipar_azon;
            AlkEgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParameterezes;
            EgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParameterezes;
            Nullazott = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott == (short)1;
            System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. A módosítás befolyással van a dolgozó számfejtésére kérem számoltassa újra.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
          }
          else
          {
            System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
          }
        }
        else
        {
          System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }
      }
    }

    /// <summary>
    /// Reverses the zeroing. It first removes the employee's link to the row's EgyediParAzon, then
    /// calls EgyediParameterMuv with 2 on that id. The row's Nullazott and EgyediParAzon are reset
    /// once the first call succeeds, whatever the second call returns.
    /// </summary>
    private void MenuItem_Click_7(object sender, RoutedEventArgs e)
    {
      EditableSzamsorRecord sze = (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
      string hibauz = string.Empty;
      DolgalkParam dp = new DolgalkParam();
      dp.dolg_alk_id = sze.DolgAlkId;
      dp.egyedipar_azon = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon;
      if (dbclient.DolgalkParamMuv(dp, 2, ref hibauz))
      {
        EgyediParameter epar = new EgyediParameter();
        epar.egyedipar_azon = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon;
        dbclient.EgyediParameterMuv(epar, 2, ref hibauz);
        ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott = 0;
        ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParAzon = 0;
        AlkEgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).AlkalmazasEgyediParameterezes;
        EgyediParam = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).EgyediParameterezes;
        Nullazott = ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Nullazott == (short)1;
        System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént. A módosítás befolyással van a dolgozó számfejtésére kérem számoltassa újra.", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
      }
      else
      {
        System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
      }
    }

    /// <summary>
    /// Currency entry needs at least one exchange rate for the header's date, and it opens only for
    /// rows whose Jogszamrog is 0; other rows get no dialog and no message.
    /// </summary>
    private void MenuItem_Click_8(object sender, RoutedEventArgs e)
    {
      List<DevizaArfolyam> ee=dbclient.Getarfolyamok(m_SzamfejtFej.FejDatum);
      if(ee.Count==0)
      {
        System.Windows.MessageBox.Show("Ehhez a számfejtés dátumhoz nincs megadva egyetlen deviza árfolyam sem, ezért a devizás rögzítés nem elérhető. Kérjük rögzítse a számfejtés dátumához a használni kívánt árfolyamokat a Számfejtés paraméterezése / Deviza árfolyamok menüpont alatt. ", "Információ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
        return;
      }
      EditableSzamsorRecord esr= (EditableSzamsorRecord)SzamsorRecords.CurrentItem;
      if(esr.Jogszamrog==0)
      {
        // The popup gets the current row and the rate list; DevizaErtekPopup_Closed takes the
        // value back from it.
        DevizaErtekPopup dinp = new DevizaErtekPopup(dbclient, (EditableSzamsorRecord)SzamsorRecords.CurrentItem, ee);

        dinp.Closed += new EventHandler(DevizaErtekPopup_Closed);
        dinp.WindowTitle = esr.JogcimKod + " " + esr.JogcimMegnev;
        dinp.Owner = Window.GetWindow(this);
        dinp.ShowDialog();
      }

    }

    /// <summary>
    /// Copies the popup's SzamsorRecord.Ertek onto the current row on every close, then refreshes
    /// the view so the grid and filters see the new value.
    /// </summary>
    private void DevizaErtekPopup_Closed(object sender, EventArgs e)
    {
      DevizaErtekPopup dip = sender as DevizaErtekPopup;
      if (dip != null)
      {
        dip.Closed -= new EventHandler(DevizaErtekPopup_Closed);
        if (SzamsorRecords.CurrentItem != null)
        {
          ((EditableSzamsorRecord)SzamsorRecords.CurrentItem).Ertek = dip.SzamsorRecord.Ertek;
          SzamsorRecords.Refresh();
        }
      }
    }

    /// <summary>
    /// Read afresh on each access from the company-level setting, true when VanDevizasDolgozo
    /// equals 1; no change notification is raised for it.
    /// </summary>
    public bool VanDevizas
    {
      get { return prgvar.CegAltPar.VanDevizasDolgozo == 1; }
    }

  }
}
