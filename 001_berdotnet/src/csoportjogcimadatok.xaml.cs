/*
 * A WPF user control that shows the group records for one year, Alkkar and Jogcimkod, lets the
 * user sort and search them, and writes them back to the database. The control is its own
 * DataContext and raises PropertyChanged so its bindings pick up new values. LoadDataToGrid
 * fetches rows from berdataprovider, wraps each in an EditableCsoportJogcimRecord and exposes them
 * through the collection's default view, sorted by SetOrder. The text-changed handler moves the
 * current item to the first matching record, a double-click opens a popup for the current group,
 * and the save handler writes every record back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace berdotnet;

/// <summary>
/// Interaction logic for CsoportJogcimAdatok.xaml
/// </summary>
public partial class CsoportJogcimAdatok : UserControl, INotifyPropertyChanged
{

  /// <summary>
  /// Stays null until LoadDataToGrid assigns it, so SetOrder and the search must not run before the
  /// first load.
  /// </summary>
  private ICollectionView m_CsoportJogcimsView = null;

  private ObservableCollection<EditableCsoportJogcimRecord> m_CsoportJogcims;

  private berdataprovider dbclient = null;

  /// <summary>
  /// The value 0 sorts and searches by CsoportKod and 1 by CsoportMegnev. Any other value leaves
  /// the sort as it was and makes KeresSzoveg empty.
  /// </summary>
  private short m_Sorrend = 0;

  /// <summary>
  /// Static, so all instances share it. Its Kod values match the cases handled by SetOrder and the
  /// search.
  /// </summary>
  private static ObservableCollection<KodTablaClass> m_Sorrendek = new()
  {
      new() { Kod = 0, Nev = "Csoport azonosító" } ,
      new() { Kod = 1, Nev = "Megnevezés" }

  };


  public event PropertyChangedEventHandler PropertyChanged;

  private short m_Ev;

  private string m_Keresett = string.Empty;

  private string m_Alkkar;

  private string m_Jogcimkod;

  /// <summary>
  /// Copied into each record's InEditMode only at load time, so setting Edital later does not
  /// change records that are already loaded.
  /// </summary>
  private bool m_Edital = false;






  public CsoportJogcimAdatok(berdataprovider DBClient, short Ev, string Alkkar, string Jogcimkod, bool Edit)
  {

    InitializeComponent();

    // Lets XAML bindings resolve directly against this control's properties.
    this.DataContext = this;

    dbclient = DBClient;

    m_Ev = Ev;

    m_Jogcimkod = Jogcimkod;

    m_Alkkar = Alkkar;

    m_Edital = Edit;


    // Must exist before LoadDataToGrid, which clears it first.
    m_CsoportJogcims = new ObservableCollection<EditableCsoportJogcimRecord>();

    // Passing null makes the first record in sorted order current.
    LoadDataToGrid(null);

    SetOrder();

    CsoportJogcimListDataGrid.MouseDoubleClick += CsoportJogcimListDataGrid_MouseDoubleClick;


  }

  private void CsoportJogcimListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
  {
    // Guards the case where the list is empty or nothing is current.
    if (CsoportJogcimRecords.CurrentItem != null)
    {
      CsoportJogcimListaPopup dlg = new CsoportJogcimListaPopup(
        dbclient, m_Ev,
        ((EditableCsoportJogcimRecord)CsoportJogcimRecords.CurrentItem).CsoportKod,
        m_Alkkar);

      // The title is the group code and its name joined by " - ".
      dlg.WindowTitle = ((EditableCsoportJogcimRecord)CsoportJogcimRecords.CurrentItem).CsoportKod + " - "
        + ((EditableCsoportJogcimRecord)CsoportJogcimRecords.CurrentItem).CsoportMegnev;

      dlg.ShowDialog();


    }
  }

  public bool Edital
  {
    get
    {
      return m_Edital;
    }
    set
    {
      m_Edital = value;
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs("Edital"));
      }
    }
  }

  /// <summary>
  /// Reads the global flag on each get and raises no change notification.
  /// </summary>
  public bool Minovels
  {
    get
    {
      return prgvar.IsMinovels;
    }
  }

  public ICollectionView CsoportJogcimRecords
  {
    get
    {
      return m_CsoportJogcimsView;
    }
    set
    {
      m_CsoportJogcimsView = value;
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs("CsoportJogcimRecords"));
      }
    }
  }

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
        // Also notifies KeresSzoveg, because that prompt text is derived from m_Sorrend. This
        // setter does not re-sort the view.
        PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
      }
    }
  }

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
      if (m_Sorrend == 1)
        return "Keresés a megnevezésére";
      else if (m_Sorrend == 0)
        return "Keresés a csoport azonosítóra";
      else
        return "";
    }
  }

  public short Ev
  {
    get => m_Ev;
    set => m_Ev = value;
  }


  /// <summary>
  /// Runs a case-insensitive prefix match in displayed order and stops at the first hit. For
  /// example, "ab" matches a name "Abc" because "Ab" upper-cased equals "AB". A field shorter than
  /// the text never matches: "A" is compared with "AB". Empty text leaves the selection unchanged.
  /// </summary>
  private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
  {
    string s = (sender as TextBox).Text;

    if (s != "")
    {

      switch (m_Sorrend)
      {
        case 1:
          foreach (EditableCsoportJogcimRecord rec in CsoportJogcimRecords)
          {
            if (rec.CsoportMegnev.Substring(0, Math.Min(s.Length, rec.CsoportMegnev.Length)).ToUpper() == s.ToUpper())
            {
              CsoportJogcimRecords.MoveCurrentTo(rec);
              // Scrolls to the grid's SelectedItem, which assumes the grid selection follows the
              // view's current item.
              CsoportJogcimListDataGrid.ScrollIntoView(CsoportJogcimListDataGrid.SelectedItem);
              break;
            }
          }
          break;
        case 0:
          foreach (EditableCsoportJogcimRecord rec in CsoportJogcimRecords)
          {
            if (rec.CsoportKod.Substring(0, Math.Min(s.Length, rec.CsoportKod.Length)).ToUpper() == s.ToUpper())
            {
              CsoportJogcimRecords.MoveCurrentTo(rec);
              CsoportJogcimListDataGrid.ScrollIntoView(CsoportJogcimListDataGrid.SelectedItem);
              break;
            }
          }
          break;

        default:
          break;

      }

    }

  }

  /// <summary>
  /// Rebuilds the list from the database, reapplies the sort, then restores the current record by
  /// matching CsoportKod with aktrec. If aktrec is null or no longer present, the first record
  /// becomes current.
  /// </summary>
  private void LoadDataToGrid(EditableCsoportJogcimRecord aktrec)
  {
    m_CsoportJogcims.Clear();

    List<CsoportJogcimMegjelen> CsoportCsJogcs = dbclient.GetAllCsoportJogcimForAlkAndJogcim(m_Ev, m_Alkkar, m_Jogcimkod);


    foreach (CsoportJogcimMegjelen rec in CsoportCsJogcs)
    {
      EditableCsoportJogcimRecord uj = new EditableCsoportJogcimRecord(dbclient, rec);
      uj.InEditMode = m_Edital;
      m_CsoportJogcims.Add(uj);
    }

    // Goes through the property setter so bindings receive the view.
    CsoportJogcimRecords = CollectionViewSource.GetDefaultView(m_CsoportJogcims);

    SetOrder();
    CsoportJogcimRecords.Refresh();


    if (aktrec == null)
      CsoportJogcimRecords.MoveCurrentToFirst();
    else
    {
      bool volt = false;
      foreach (EditableCsoportJogcimRecord rec in CsoportJogcimRecords)
      {
        if (rec.CsoportKod == aktrec.CsoportKod)
        {
          CsoportJogcimRecords.MoveCurrentTo(rec);
          volt = true;
          break;
        }
      };
      if (!volt)
        CsoportJogcimRecords.MoveCurrentToFirst();
    }
  }


  /// <summary>
  /// Replaces any existing sort with a single ascending key. For values other than 0 or 1, the
  /// current sort is kept.
  /// </summary>
  private void SetOrder()
  {

    switch (m_Sorrend)
    {
      case 0:
        CsoportJogcimRecords.SortDescriptions.Clear();
        CsoportJogcimRecords.SortDescriptions.Add(new SortDescription("CsoportKod", ListSortDirection.Ascending));
        break;
      case 1:
        CsoportJogcimRecords.SortDescriptions.Clear();
        CsoportJogcimRecords.SortDescriptions.Add(new SortDescription("CsoportMegnev", ListSortDirection.Ascending));
        break;
      default:
        break;
    }

  }

  private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
  {
    // Reapplies the sort using the value already stored in m_Sorrend.
    SetOrder();
  }

  /// <summary>
  /// Sends every record, not just edited ones. A cskent_ncs of -1 or 1 calls CsoportJogcimMuv with
  /// 1 when the row exists and 0 when it does not. A value of 0 calls it with 2 only if the row
  /// exists. Any other value writes nothing.
  /// </summary>
  private void TarolButton_Click(object sender, System.Windows.RoutedEventArgs e)
  {
    foreach(EditableCsoportJogcimRecord rec in m_CsoportJogcims)
    {
      CsoportJogcim tarol = new CsoportJogcim()
      {
        ev = rec.Record.Ev,
        csop_kod = rec.Record.CsopKod,
        alk_kar = rec.Record.AlkKar,
        jogcimkod = rec.Record.JogcimKod,
        cskent_ncs = rec.Record.CskentNcs
      };

      // The error text filled in by CsoportJogcimMuv is shown to the user, but a failed write
      // does not stop the loop.
      string hiba = string.Empty;

      switch (tarol.cskent_ncs)
      {
        case -1:
          if (dbclient.CsoportJogcimExists(tarol))
            dbclient.CsoportJogcimMuv(tarol, 1, ref hiba);
          else
            dbclient.CsoportJogcimMuv(tarol, 0, ref hiba);
          break;

        case 0:
          if (dbclient.CsoportJogcimExists(tarol))
            dbclient.CsoportJogcimMuv(tarol, 2, ref hiba);

          break;

        case 1:
          if (dbclient.CsoportJogcimExists(tarol))
            dbclient.CsoportJogcimMuv(tarol, 1, ref hiba);
          else
            dbclient.CsoportJogcimMuv(tarol, 0, ref hiba);
          break;

        default:
          break;
      }

      // Shows one message box for each record whose write reported an error.
      if (!string.IsNullOrEmpty(hiba))
        System.Windows.MessageBox.Show(hiba);

    }
  }

  private void MegsemButton_Click(object sender, System.Windows.RoutedEventArgs e)
  {
  }


}
