/*
 * Lists the records for one Dolgkod and edits them in a grid plus an edit panel. LoadDataToGrid
 * wraps each row from GetGyedidoForDolg in an EditableGyedIdoRecord and exposes them through the
 * default collection view. The view's current item is mirrored into GyedIdoRecord. The buttons
 * start, store or cancel an edit on that record through BeginEdit, EndEdit and CancelEdit. Store
 * and delete go through gyedIdoMuv, and each successful call reloads the grid and reselects the
 * row by gyed_azon. Binding validation errors are counted to drive Tarolhat, and Alt shortcuts
 * raise the button clicks.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace berdotnet
{
  /// <summary>
  /// Adatrögzítő ablak
  /// </summary>
  public partial class wind_gyedido : UserControl, INotifyPropertyChanged
  {
    /// <summary>
    /// The same instance is cleared and refilled on every load, so its default view keeps tracking
    /// it.
    /// </summary>
    private ObservableCollection<EditableGyedIdoRecord> m_GyedIdos;
    private ICollectionView m_GyedIdosView = null;

    private int m_Dolgkod = 0;
    private berdataprovider dbclient = null;

    /// <summary>
    /// Count of binding errors currently shown, kept by Validation_Error; storing is allowed only
    /// at zero.
    /// </summary>
    private int m_ErrorCount = 0;
    /// <summary>
    /// Record bound to the edit panel: the current grid row, or a fresh unsaved record.
    /// </summary>
    private EditableGyedIdoRecord m_GyedIdoRecord = null;

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="DBClient">Adatbáziskapcsolat</param>
    public wind_gyedido(berdataprovider DBClient, int  Dolgkod)
    {
      InitializeComponent();
      this.DataContext = this;

      dbclient = DBClient;
      m_GyedIdos = new ObservableCollection<EditableGyedIdoRecord>();

      m_Dolgkod = Dolgkod;
      LoadDataToGrid(Dolgkod, null);
    }

    /// <summary>
    /// tulajdonság, saját adatforrás
    /// </summary>
    public ICollectionView GyedIdoRecords
    {
      get { return m_GyedIdosView; }
      set
      {
        m_GyedIdosView = value;
        // VanGyedIdo and GyedIdoRecord depend on the loaded list, so they are announced along with
        // each new view.
        if (PropertyChanged != null) {
          PropertyChanged(this, new PropertyChangedEventArgs("GyedIdoRecords"));
          PropertyChanged(this, new PropertyChangedEventArgs("VanGyedIdo"));
          PropertyChanged(this, new PropertyChangedEventArgs("GyedIdoRecord"));
        }
      }
    }

    public EditableGyedIdoRecord GyedIdoRecord
    {
      get
      {
        return m_GyedIdoRecord;
      }

      set
      {
        // Reference check stops repeated notifications when selection assigns the same item again.
        if (m_GyedIdoRecord == value) return;

        m_GyedIdoRecord = value;
        if (PropertyChanged != null) {
          PropertyChanged(this, new PropertyChangedEventArgs("GyedIdoRecord"));
        }
      }

    }

    public bool VanGyedIdo
    {
      get
      {
        // Reads the backing list, and the UI learns of changes only when the GyedIdoRecords setter
        // raises its notification.
        if (m_GyedIdos == null) return false;
        else
          return (m_GyedIdos.Count > 0);
      }
    }

    public bool Tarolhat
    {
      get
      {
        return (m_ErrorCount == 0);
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void UjGyedIdoButton_Click(object sender, RoutedEventArgs e)
    {
      // The new record is not added to the list; it appears in the grid only after storing and
      // reloading.
      GyedIdoRecord = new EditableGyedIdoRecord(dbclient, m_Dolgkod);
      // UjGyedIdo later makes TarolButton_Click insert rather than modify.
      GyedIdoRecord.UjGyedIdo = true;
      GyedIdoRecord.InEditMode = true;
      GyedIdoRecord.BeginEdit();
    }

    private void ModositButton_Click(object sender, RoutedEventArgs e)
    {
      // With an empty grid there is no current item and nothing happens.
      if (GyedIdoRecords.CurrentItem != null)
      {
        GyedIdoRecord = (EditableGyedIdoRecord)GyedIdoRecords.CurrentItem;
        GyedIdoRecord.UjGyedIdo = false;
        GyedIdoRecord.InEditMode = true;
        GyedIdoRecord.BeginEdit();
      }
    }

    private void TorolButton_Click(object sender, RoutedEventArgs e)
    {
      if (GyedIdoRecords.CurrentItem != null)
      {
        string sMsg = string.Empty;
        if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
        {
          // This local shadows the GyedIdoRecord property; the row to delete comes from the view.
          EditableGyedIdoRecord GyedIdoRecord = (EditableGyedIdoRecord)m_GyedIdosView.CurrentItem;

          // Operation code 2 is passed directly. A false result comes with the reason in sMsg.
          if (dbclient.gyedIdoMuv(GyedIdoRecord.Record, 2, ref sMsg) == false)
          {
            MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + sMsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
          }
          else
          {
            // Passing null puts the first row back in focus after the deleted one disappears.
            LoadDataToGrid(m_Dolgkod, null);
          }
        }
      }
    }

    private void FrissitButton_Click(object sender, RoutedEventArgs e)
    {
      // The current row is captured before reloading so the same gyed_azon can be reselected; if
      // it is null, the first row is selected.
      EditableGyedIdoRecord GyedIdoRecord = (EditableGyedIdoRecord)m_GyedIdosView.CurrentItem;


      LoadDataToGrid(m_Dolgkod, GyedIdoRecord);
    }

    private void TarolButton_Click(object sender, RoutedEventArgs e)
    {
      string sMsg = string.Empty;
      // Inserts when UjGyedIdo is set, otherwise modifies; only a true result counts as stored.
      if (dbclient.gyedIdoMuv(m_GyedIdoRecord.Record, m_GyedIdoRecord.UjGyedIdo ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref sMsg) == true)
      {
        MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        // EndEdit runs only after a successful write. On failure the edit stays open for
        // correction or cancel.
        m_GyedIdoRecord.InEditMode = false;
        m_GyedIdoRecord.EndEdit();
        LoadDataToGrid(m_Dolgkod, m_GyedIdoRecord);
      }
      else
      {
        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + sMsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }
    /// <summary>
    /// Betölti a rekordokat a gridbe
    /// </summary>
    private void LoadDataToGrid(int Dolgkod, EditableGyedIdoRecord aktrec)
    {
      m_GyedIdos.Clear();

      var gyedidok = dbclient.GetGyedidoForDolg(Dolgkod);
      foreach (GyedIdo gyedido in gyedidok)
      {
        EditableGyedIdoRecord mediator = new EditableGyedIdoRecord(dbclient, gyedido);
        m_GyedIdos.Add(mediator);
      }
      GyedIdoRecords = CollectionViewSource.GetDefaultView(m_GyedIdos);
      GyedIdoRecords.Refresh();
      if (aktrec == null)
        GyedIdoRecords.MoveCurrentToFirst();
      else
      {
        bool rekfound = false;
        foreach (EditableGyedIdoRecord eRek in GyedIdoRecords)
        {
          // Reloading creates new wrapper objects, so the previous row is found by gyed_azon
          // rather than by reference. If there is no match, the first row is used.
          if (eRek.Record.gyed_azon == aktrec.Record.gyed_azon)
          {
            GyedIdoRecords.MoveCurrentTo(eRek);
            rekfound = true;
            break;
          }
        }

        if (!rekfound)
          GyedIdoRecords.MoveCurrentToFirst();
      }
      // CurrentItem is null when the list is empty. A blank record for the code keeps the panel
      // bound to something.
      if ((EditableGyedIdoRecord)GyedIdoRecords.CurrentItem != null)
      {
        GyedIdoRecord = (EditableGyedIdoRecord)GyedIdoRecords.CurrentItem;
      }
      else
      {
        GyedIdoRecord = new EditableGyedIdoRecord(dbclient, m_Dolgkod);
      }
    }

    private void MegsemButton_Click(object sender, RoutedEventArgs e)
    {
      m_GyedIdoRecord.InEditMode = false;
      m_GyedIdoRecord.CancelEdit();

    }

    private void Validation_Error(object sender, ValidationErrorEventArgs e)
    {

      // Added increments and any other action decrements. For example, two invalid fields give 2,
      // and fixing one leaves 1, so Tarolhat stays false.
      if (e.Action == ValidationErrorEventAction.Added)
        m_ErrorCount++;
      else
        m_ErrorCount--;

      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
    }

    private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Only Alt alone matches, so Alt+Shift is ignored. While Alt is held, WPF reports the letter
      // in SystemKey rather than Key.
      if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
      {
        switch (e.SystemKey)
        {
          case Key.T:
            {
              // Alt+T checks Tarolhat, while the other shortcuts check the target button's
              // IsEnabled.
              if (this.Tarolhat)
                TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
              break;
            }
          case Key.S:
            {
              if (MegsemButton.IsEnabled)
              {
                MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
              }
            }
            break;
          case Key.J:
            {
              if (UjGyedIdoButton.IsEnabled)
                UjGyedIdoButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjGyedIdoButton));
            }
            break;
          case Key.M:
            {
              if (ModositButton.IsEnabled)
                ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
            }
            break;
          case Key.R:
            if (TorolButton.IsEnabled)
              TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
            break;
        }
      }
    }

    private void GyedIdoDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Keeps the edit panel in step with the grid. A cleared selection yields null.
      GyedIdoRecord = (EditableGyedIdoRecord)GyedIdoRecords.CurrentItem;
    }
  }
}
