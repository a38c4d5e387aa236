/*
 * Lists the records that dbclient.GetKedvezForDolg returns for one m_Dolgkod, wrapping each in an
 * EditableKedvezRecord and exposing them through the default collection view, with the control as
 * its own DataContext. Button handlers start editing a new or the current record, save or delete
 * it through dbclient.KedvezMuv, and reload the list with LoadDataToGrid after each successful
 * write so the edited record is selected again. Binding validation errors are counted to drive
 * Tarolhat, and Alt shortcuts raise the same button clicks. The constructor sets dbclient before
 * calling LoadDataToGrid, which reads it.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace berdotnet
{
  public partial class wind_kedvez: UserControl, INotifyPropertyChanged
  {
    #region Forms properties
    /// <summary>
    /// Replacing the view also raises notices for VanKedvez and KedvezRecord, because both depend
    /// on the reloaded list.
    /// </summary>
    public ICollectionView KedvezRecords
    {
      get
      {
        return m_KedvezsView;
      }
      set
      {
        m_KedvezsView = value;
        if (PropertyChanged != null)
        {
          PropertyChanged(this, new PropertyChangedEventArgs("KedvezRecords"));
          PropertyChanged(this, new PropertyChangedEventArgs("VanKedvez"));
          PropertyChanged(this, new PropertyChangedEventArgs("KedvezRecord"));
        }
      }
    }

    public EditableKedvezRecord KedvezRecord
    {
      get
      {
        return m_KedvezRecord;
      }
      set
      {
        // Reassigning the same instance, such as the current row again, raises no notice.
        if (m_KedvezRecord == value) return;
        m_KedvezRecord = value;
        if (PropertyChanged != null)
        {
          PropertyChanged(this, new PropertyChangedEventArgs("KedvezRecord"));
        }
      }
    }

    public bool VanKedvez
    {
      get
      {
        // Reads the underlying collection, not the view, and gives false while it is empty.
        if (m_Kedvezs == null) return false;
        return (m_Kedvezs.Count > 0);
      }
    }

    public Boolean Tarolhat
    {
      get
      {
        // True only while no binding validation error counted by Validation_Error is outstanding.
        return (m_ErrorCount == 0);
      }
    }
    #endregion

    #region Events
    public event PropertyChangedEventHandler PropertyChanged;

    private void UjKedvezButton_Click(object sender, RoutedEventArgs e)
    {
      // The new record is not added to m_Kedvezs and shows in the grid only after a save reloads
      // the list.
      KedvezRecord = new EditableKedvezRecord(dbclient, m_Dolgkod);
      KedvezRecord.UjKedvez = true;
      KedvezRecord.InEditMode = true;
      KedvezRecord.BeginEdit();
    }

    private void ModositButton_Click(object sender, RoutedEventArgs e)
    {
      if (KedvezRecords.CurrentItem != null)
      {
        // Edits the instance held in the list, so only CancelEdit in MegsemButton_Click restores
        // its earlier values.
        KedvezRecord = (EditableKedvezRecord)KedvezRecords.CurrentItem;
        KedvezRecord.UjKedvez = false;
        KedvezRecord.InEditMode = true;
        KedvezRecord.BeginEdit();
      }
    }

    private void TorolButton_Click(object sender, RoutedEventArgs e)
    {
      if (KedvezRecords.CurrentItem != null)
      {
        if (MessageBox.Show("Biztos törölni szeretné?",
          "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
        {
          EditableKedvezRecord akt = (EditableKedvezRecord)m_KedvezsView.CurrentItem;
          string hiba = string.Empty;

          // Operation code 2 is passed as given; the error text comes back through hiba.
          if (!dbclient.KedvezMuv(akt.Record, 2, ref hiba))
          {
            MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba,
              "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
          }
          else
          {
            // Reloading with null selects the first row, since the deleted record is gone.
            LoadDataToGrid(m_Dolgkod,null);
          }
        }
      }
    }

    private void FrissitButton_Click(object sender, RoutedEventArgs e)
    {
      // The current item is captured before the reload. LoadDataToGrid matches it by kedvez_azon,
      // and a null item falls back to the first row.
      var aktelem = (EditableKedvezRecord)m_KedvezsView.CurrentItem;
      LoadDataToGrid(m_Dolgkod, aktelem);
    }

    private void TarolButton_Click(object sender, RoutedEventArgs e)
    {
      // An invalid record is left unsaved, and no message is shown.
      if (m_KedvezRecord.IsValid())
      {
        // kedvez_egyeb is rebuilt from KedvezEgyeb before the write, so the stored record carries
        // the edited values.
        m_KedvezRecord.Record.kedvez_egyeb = dbclient.KedvezEgyebAdatXmlbe(m_KedvezRecord.KedvezEgyeb);
        string hiba = string.Empty;
        // UjKedvez picks insert or modify, and it is set by whichever button started the edit.
        if (dbclient.KedvezMuv(m_KedvezRecord.Record, m_KedvezRecord.UjKedvez ? (Int16)MuvType.Rogzites : (Int16)MuvType.Modositas, ref hiba))
        {
          MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
          m_KedvezRecord.InEditMode = false;
          // On failure the record stays in edit mode so the user can retry or cancel.
          m_KedvezRecord.EndEdit();
          LoadDataToGrid(m_Dolgkod, m_KedvezRecord);
        }
        else
        {
          MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
      }
    }

    private void MegsemButton_Click(object sender, RoutedEventArgs e)
    {
      m_KedvezRecord.InEditMode = false;
      m_KedvezRecord.CancelEdit();
    }

    private void Validation_Error(object sender, ValidationErrorEventArgs e)
    {
      // Any action other than Added decrements, which assumes every Added is later paired with one
      // removal.
      if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
      else m_ErrorCount--;

      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
    }
    #endregion

    #region constructor
    public wind_kedvez(berdataprovider DBClient, int Dolgkod)
    {
      InitializeComponent();
      this.DataContext = this;
      dbclient = DBClient;
      m_Kedvezs = new ObservableCollection<EditableKedvezRecord>();

      m_Dolgkod = Dolgkod;
      LoadDataToGrid(Dolgkod,null);
    }
    #endregion

    #region Methods

    private void LoadDataToGrid(int Dolgkod, EditableKedvezRecord aktrec)
    {
      // The same collection is cleared and refilled, so GetDefaultView returns the same cached
      // view each time.
      m_Kedvezs.Clear();

      var kedvezlist = dbclient.GetKedvezForDolg(Dolgkod);
      foreach (Kedvez rec in kedvezlist)
      {
        EditableKedvezRecord szrec = new EditableKedvezRecord(dbclient, rec);
        m_Kedvezs.Add(szrec);
      }
      KedvezRecords =  CollectionViewSource.GetDefaultView(m_Kedvezs);
      KedvezRecords.Refresh();
      if (aktrec == null) KedvezRecords.MoveCurrentToFirst();
      else
      {
        bool bvan = false;
        // The search is by kedvez_azon because aktrec is a wrapper from before the reload and is
        // not in the new list.
        foreach (EditableKedvezRecord szrec in KedvezRecords)
        {
          if (szrec.Record.kedvez_azon == aktrec.Record.kedvez_azon)
          {
            KedvezRecords.MoveCurrentTo(szrec);
            bvan = true;
            break;
          }
        }
        if (!bvan) KedvezRecords.MoveCurrentToFirst();
      }

      if ((EditableKedvezRecord)KedvezRecords.CurrentItem != null)
      {
        KedvezRecord = (EditableKedvezRecord)KedvezRecords.CurrentItem;
      }
      else
      {
        // With an empty list a blank record keeps KedvezRecord non-null for the bindings and for
        // handlers that dereference m_KedvezRecord.
        KedvezRecord = new EditableKedvezRecord(dbclient, m_Dolgkod);    
      }
    }


    private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Modifiers must be exactly Alt, so Alt combined with Ctrl or Shift is ignored. While Alt is
      // held, WPF reports the key in SystemKey.
      if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
      {

        switch (e.SystemKey)
        {
          case Key.T:
            // Alt+T checks Tarolhat rather than the button's IsEnabled.
            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
            break;
          case Key.S:
            if (MegsemButton.IsEnabled)
            {
              MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
            }
            break;
          case Key.J:
            if (UjKedvezButton.IsEnabled)
              UjKedvezButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjKedvezButton));
            break;
          case Key.M:
            if (ModositButton.IsEnabled)
              ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
            break;
          case Key.R:
            if (TorolButton.IsEnabled)
              TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
            break;
        }
      }
    }

    private void KedvezDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Takes the record from the view's current item, not from the event's added items.
      KedvezRecord = (EditableKedvezRecord)KedvezRecords.CurrentItem;
    }

    #endregion

    #region internal variables
    private ICollectionView m_KedvezsView = null;
    private ObservableCollection<EditableKedvezRecord> m_Kedvezs;
    private int m_Dolgkod = 0;
    berdataprovider dbclient = null;
    /// <summary>
    /// Running count of outstanding validation errors, updated only by Validation_Error.
    /// </summary>
    private int m_ErrorCount = 0;

    private EditableKedvezRecord m_KedvezRecord = null;
    #endregion
  }
}
