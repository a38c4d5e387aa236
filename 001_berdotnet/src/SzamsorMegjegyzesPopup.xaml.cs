/*
 * Shows the remark records that the data provider returns for one employment id and code, newest
 * FejDatum first, and lets the user add, edit or delete them. The constructor stores the keys and
 * fills an observable collection whose default collection view is the grid's source. Adding and
 * editing both open SzamsorMegjPopup modally with an editable record. Its Closed event, handled in
 * BMegjPopup_Closed, appends a new record or refreshes the view after a successful save. Deleting
 * writes to the store first and removes the item from the list only when that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
  /// <summary>
  /// Interaction logic for SzamsorMegjegyzesPopup.xaml
  /// </summary>
  public partial class SzamsorMegjegyzesPopup : Window, INotifyPropertyChanged
  {
    private string m_WindowTitle = "";
    private DateTime m_FejDatum;
    private String m_Jogcimkod;

    private ObservableCollection<EditableSzamsorMegjegyzesRecord> m_Megjegyzesek;
    private ICollectionView m_MegjegyzesekView = null;
    public event PropertyChangedEventHandler PropertyChanged;
    berdataprovider dbclient = null;
    private int m_DolgAlkId = 0;

    public SzamsorMegjegyzesPopup(berdataprovider DBClient, int dolgalkid, DateTime fejdat, string jogcimkod)
    {
      this.InitializeComponent();
      // Bindings in the XAML resolve against this window's own properties, such as
      // MegjegyzesRecords, VanMegj and WindowTitle.
      this.DataContext = this;
      dbclient = DBClient;
      m_Megjegyzesek = new ObservableCollection<EditableSzamsorMegjegyzesRecord>();
      m_DolgAlkId = dolgalkid;
      m_FejDatum = fejdat;
      m_Jogcimkod = jogcimkod;     
      // Must run after dbclient is assigned, because loading queries it. The date is not passed,
      // so rows for every date of this code are loaded.
      LoadDataToGrid(dolgalkid, jogcimkod);
    }

    public ICollectionView MegjegyzesRecords
    {
      get { return m_MegjegyzesekView; }
      set
      {
        m_MegjegyzesekView = value;
        if (PropertyChanged != null)
        {
          PropertyChanged(this, new PropertyChangedEventArgs("MegjegyzesRecords"));
          // VanMegj is derived from the collection, so it is re-announced whenever the view
          // changes.
          PropertyChanged(this, new PropertyChangedEventArgs("VanMegj"));
        }
      }
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Lets the window be dragged by pressing the left button anywhere on its surface.
      this.MouseLeftButtonDown += (a, b) =>
      {
        this.DragMove();
      };
    }

    public string WindowTitle
    {
      get { return m_WindowTitle; }
      set
      {
        m_WindowTitle = value;
        if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
      }
    }

    public bool VanMegj
    {
      get
      {
        if (m_Megjegyzesek == null) return false;
        else return (m_Megjegyzesek.Count > 0);
      }
    }

    private void LoadDataToGrid(int dolgalkid, string jogcimkod)
    {
      m_Megjegyzesek.Clear();
      List<Bmegj> BMegjrecords = dbclient.GetMegjegyzesForJogcim(dolgalkid, jogcimkod);
      foreach (Bmegj record in BMegjrecords)
      {
        EditableSzamsorMegjegyzesRecord Msrec = new EditableSzamsorMegjegyzesRecord(dbclient, record);
        m_Megjegyzesek.Add(Msrec);
      }

      MegjegyzesRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_Megjegyzesek);
      // Sorts newest first, so MoveCurrentToFirst selects the latest remark.
      MegjegyzesRecords.SortDescriptions.Add(new SortDescription("FejDatum", ListSortDirection.Descending));
      MegjegyzesRecords.Refresh();
      MegjegyzesRecords.MoveCurrentToFirst();
    }

    private void BezarButton_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
    }

    private void UjSzamsorMegjButton_Click(object sender, RoutedEventArgs e)
    {
      // Only one remark may exist per employment id, date and code, so a second one is refused
      // with an error message instead of opening the editor.
      if (dbclient.BMegjLetezik(m_DolgAlkId, m_FejDatum, m_Jogcimkod))
      {
        MessageBox.Show("Ehhez a számfejtéshez már rögzített megjegyzést!" + Environment.NewLine + 
                        "Új megjegyzés felvitelére nincs lehetőség, szükség esetén módosítsa, bővítse a már meglévőt!",
                         "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
      }
      else
      {
        SzamsorMegjPopup SzMegj = new SzamsorMegjPopup(dbclient, new EditableSzamsorMegjegyzesRecord(dbclient, m_DolgAlkId, m_FejDatum, m_Jogcimkod));
        SzMegj.Owner = this;
        SzMegj.WindowTitle = m_WindowTitle;
        // Marks the record as new. The popup then stores it with the Rogzites operation, and the
        // Closed handler appends it to the list.
        SzMegj.BMegjRecord.UjBMegj = true;
        // Subscribed before ShowDialog so the result is handled when the dialog closes. The
        // handler unsubscribes itself.
        SzMegj.Closed += BMegjPopup_Closed;
        SzMegj.ShowDialog();
      }
    }

    private void BMegjPopup_Closed(object sender, EventArgs e)
    {
      SzamsorMegjPopup SzMegjPopup = sender as SzamsorMegjPopup;
      if (SzMegjPopup != null)
      {
        SzMegjPopup.Closed -= BMegjPopup_Closed;
        // DialogResult is true only when the popup's store call succeeded. A cancelled or failed
        // edit changes nothing here.
        if (SzMegjPopup.DialogResult.HasValue && SzMegjPopup.DialogResult.Value)
        {
          if (SzMegjPopup.BMegjRecord.UjBMegj)
          {
            // The stored record is wrapped in a fresh editable object and added, so VanMegj and
            // the grid pick it up, and the new row becomes the current item.
            EditableSzamsorMegjegyzesRecord newMsrec = new EditableSzamsorMegjegyzesRecord(dbclient, SzMegjPopup.BMegjRecord.Record);
            m_Megjegyzesek.Add(newMsrec);

            MegjegyzesRecords.MoveCurrentTo(newMsrec);
            if (PropertyChanged != null)
            {
              PropertyChanged(this, new PropertyChangedEventArgs("MegjegyzesRecords"));
              PropertyChanged(this, new PropertyChangedEventArgs("VanMegj"));
            }
          }
          else
          {
            // An existing record was edited in place, so refreshing the view re-sorts and redraws
            // it.
            MegjegyzesRecords.Refresh();
          }
        }       
      }
    }

    private void ModositButton_Click(object sender, RoutedEventArgs e)
    {
      // Does nothing when no row is selected. The same guard protects deletion.
      if (m_MegjegyzesekView.CurrentItem != null)
      {
        SzamsorMegjPopup SzMegj = new SzamsorMegjPopup(dbclient, (EditableSzamsorMegjegyzesRecord)m_MegjegyzesekView.CurrentItem);
        SzMegj.Owner = this;
        SzMegj.WindowTitle = m_WindowTitle;
        SzMegj.BMegjRecord.UjBMegj = false;
        SzMegj.Closed += BMegjPopup_Closed;
        SzMegj.ShowDialog();
      }
    }

    private void TorolButton_Click(object sender, RoutedEventArgs e)
    {
      if (m_MegjegyzesekView.CurrentItem != null)
      {
        if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
        {
          EditableSzamsorMegjegyzesRecord toroltrec = (EditableSzamsorMegjegyzesRecord)m_MegjegyzesekView.CurrentItem;
          string zErrMsg = string.Empty;
          // The record is deleted through BMegjMuv with the literal operation code 2. On failure,
          // the provider's message is shown and the list is left untouched.
          if (!dbclient.BMegjMuv(toroltrec.Record, 2, ref zErrMsg))
          {
            MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + zErrMsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
          }
          else {
            m_Megjegyzesek.Remove(toroltrec);
            if (PropertyChanged != null)
            {
              PropertyChanged(this, new PropertyChangedEventArgs("MegjegyzesRecords"));
              PropertyChanged(this, new PropertyChangedEventArgs("VanMegj"));
            }
          }
        }
      }
    }
  }
}
