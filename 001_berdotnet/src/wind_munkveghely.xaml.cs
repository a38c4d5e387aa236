/*
 * A WPF user control shows the work-place records for one employment id and lets the user add,
 * modify, save and delete them, choosing a site from an embedded wind_telephely control shown in a
 * popup. Records are loaded through the berdataprovider into an observable collection wrapped by
 * its default collection view. LoadDataToGrid rebuilds that list on construction, refresh, save
 * and delete, and sets MunkVegHelyRecord, the record the edit fields work on. Buttons and Alt
 * shortcuts switch that record's edit state, and Validation_Error keeps an error count that gates
 * saving. Dispose detaches the handlers attached in the constructor and in Loaded.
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
  /// Interaction logic for wind_munkveghely.xaml
  /// </summary>

  public partial class wind_munkveghely : UserControl, INotifyPropertyChanged, IDisposable
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// LoadDataToGrid clears and refills this collection in place, so the default view returned for
    /// it is the same object after every reload.
    /// </summary>
    private ObservableCollection<EditableMunkVegHelyRecord> m_MunkVegHelys;
    ICollectionView m_MunkVegHelysView = null;
    int m_DolgAlkId = 0;
    berdataprovider dbclient = null;
    Window iw;


    /// <summary>
    /// Number of binding validation errors currently reported through Validation_Error; Tarolhat is
    /// true only while it is zero.
    /// </summary>
    private int m_ErrorCount = 0;


    public wind_munkveghely(berdataprovider DBClient, int DolgAlkId)
    {
      InitializeComponent();
      // The XAML bindings resolve against the control's own properties, such as
      // MunkVegHelyRecords, MunkVegHelyRecord and TelephelyPopupVisible.
      DataContext = this;
      dbclient = DBClient;
      // The site control is created before the first load, so tbTelephelyNev_TextChanged, which
      // skips the search when telephelywind is null, can pass the name on from the start.
      telephelywind = new wind_telephely(dbclient);

      m_MunkVegHelys = new ObservableCollection<EditableMunkVegHelyRecord>();
      m_DolgAlkId = DolgAlkId;
      LoadDataToGrid(DolgAlkId, null);

      stTelephely.Children.Add(telephelywind);
      telephelywind.TelephelyListDataGrid.MouseDoubleClick += TelephelyListDataGrid_MouseDoubleClick;


      // Window.GetWindow returns null until the control is in a window's visual tree, so the owner
      // window is looked up on Loaded.
      Loaded += wind_telephely_Loaded;
      // Application.Current outlives this control, so this subscription is removed again in
      // Dispose.
      Application.Current.Deactivated += Current_Deactivated;
    }

    private void Current_Deactivated(object sender, EventArgs e)
    {
      OsszesPopupLetilt();
    }

    private void wind_telephely_Loaded(object sender, RoutedEventArgs e)
    {
      // The handler detaches itself, so the window events are attached only once even if Loaded
      // fires again.
      Loaded -= wind_telephely_Loaded;
      iw = Window.GetWindow(tbTelephelyNev);
      if (iw != null)
      {
        iw.LocationChanged += iw_LocationChanged;
        iw.SizeChanged += iw_SizeChanged;
      }
    }

    private void iw_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // A Popup does not follow its owner window; changing HorizontalOffset and restoring it (for
      // example 0, then 0.01, then 0) makes WPF place the popup again at the textbox's new screen
      // position.
      double offset = popupTelephely.HorizontalOffset;
      popupTelephely.HorizontalOffset = offset + 0.01;
      popupTelephely.HorizontalOffset = offset;
    }

    private void iw_LocationChanged(object sender, EventArgs e)
    {
      double offset = popupTelephely.HorizontalOffset;
      popupTelephely.HorizontalOffset = offset + 0.01;
      popupTelephely.HorizontalOffset = offset;
    }



    /// <summary>
    /// Replacing the view also changes what VanMunkVegHely and MunkVegHelyRecord depend on, so
    /// change is raised for all three.
    /// </summary>
    public ICollectionView MunkVegHelyRecords { get => m_MunkVegHelysView; set { m_MunkVegHelysView = value;
        if (PropertyChanged != null)
        {
          PropertyChanged(this, new PropertyChangedEventArgs("MunkVegHelyRecords"));
          PropertyChanged(this, new PropertyChangedEventArgs("VanMunkVegHely"));
          PropertyChanged(this, new PropertyChangedEventArgs("MunkVegHelyRecord"));
        }
      } }


    private EditableMunkVegHelyRecord m_MunkVegHelyRecord = null;

    public EditableMunkVegHelyRecord MunkVegHelyRecord
    {
      get
      {
        return m_MunkVegHelyRecord;
      }
      set
      {
        // Assigning the same instance again raises no notification.
        if (m_MunkVegHelyRecord == value) return;
        m_MunkVegHelyRecord = value;

        if (PropertyChanged != null)
        {
          PropertyChanged(this, new PropertyChangedEventArgs("MunkVegHelyRecord"));
        }
      }
    }

    private bool m_DatumFocused;
    public bool DatumFocused
    {
      get
      {
        return m_DatumFocused;
      }
      set
      {
        // Unlike the other setters, this one raises change even when the value is the same, so
        // every assignment reaches the bindings.
        m_DatumFocused = value;
        if (PropertyChanged != null)
        {
          PropertyChanged(this, new PropertyChangedEventArgs("DatumFocused"));
        }
      }
    }

    public bool VanMunkVegHely
    {
      get
      {
        if (m_MunkVegHelys == null) return false;
        else return m_MunkVegHelys.Count > 0;
      }
    }

    public bool Tarolhat
    {
      get
      {
        return m_ErrorCount == 0;
      }
    }

    /// <summary>
    /// Reloads the rows for DolgAlkId and rebuilds the records. It reselects the row whose erv_kezd
    /// equals aktrec's, or the first row when aktrec is null or has no match. When the list is
    /// empty, a new blank record for m_DolgAlkId becomes MunkVegHelyRecord.
    /// </summary>
    private void LoadDataToGrid(int DolgAlkId, EditableMunkVegHelyRecord aktrec)
    {
      m_MunkVegHelys.Clear();
      var mvhs = dbclient.GetMunkVegHelyForDolgAlk(DolgAlkId);

      foreach (var mvh in mvhs)
      {
        EditableMunkVegHelyRecord emr = new EditableMunkVegHelyRecord(dbclient, mvh);
        m_MunkVegHelys.Add(emr);
      }

      MunkVegHelyRecords = CollectionViewSource.GetDefaultView(m_MunkVegHelys);
      MunkVegHelyRecords.Refresh();
      if (aktrec == null) MunkVegHelyRecords.MoveCurrentToFirst();
      else
      {
        bool megvan = false;
        foreach (EditableMunkVegHelyRecord r in MunkVegHelyRecords)
        {
          // Records are rebuilt on every load, so aktrec is never the same object as a new row;
          // matching uses the erv_kezd value.
          if (r.Record.erv_kezd == aktrec.Record.erv_kezd)
          {
            MunkVegHelyRecords.MoveCurrentTo(r);
            megvan = true;
            break;
          }
        }
        if (!megvan) MunkVegHelyRecords.MoveCurrentToFirst();
      }

      // CurrentItem is null only when the collection is empty.
      if ((EditableMunkVegHelyRecord)MunkVegHelyRecords.CurrentItem != null)
      {
        MunkVegHelyRecord = (EditableMunkVegHelyRecord)MunkVegHelyRecords.CurrentItem;
      }
      else
      {
        MunkVegHelyRecord = new EditableMunkVegHelyRecord(dbclient, m_DolgAlkId);
        
      }
    }


    private void MunkVegHelyDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Takes the view's current item, not the event arguments; with an empty list this sets
      // MunkVegHelyRecord to null.
      MunkVegHelyRecord = (EditableMunkVegHelyRecord)MunkVegHelyRecords.CurrentItem;
    }

    private void UjMunkVegHelyButton_Click(object sender, RoutedEventArgs e)
    {
      // The new record is not added to m_MunkVegHelys; it appears in the grid only after a
      // successful save reloads the list.
      MunkVegHelyRecord = new EditableMunkVegHelyRecord(dbclient, m_DolgAlkId);
      MunkVegHelyRecord.UjMunkVegHely = true;
      MunkVegHelyRecord.InEditMode = true;
      MunkVegHelyRecord.BeginEdit();
      MunkVegHelyRecord.IsValid();
      DatumFocused = true;
    }

    private void ModositButton_Click(object sender, RoutedEventArgs e)
    {
      if (MunkVegHelyRecords.CurrentItem != null)
      {
        // The edited object is the row in the collection itself, so edits show in the grid;
        // MegsemButton_Click calls CancelEdit on it.
        MunkVegHelyRecord = (EditableMunkVegHelyRecord)MunkVegHelyRecords.CurrentItem;
        MunkVegHelyRecord.UjMunkVegHely = false;
        MunkVegHelyRecord.InEditMode = true;
        MunkVegHelyRecord.BeginEdit();
        DatumFocused = false;
      }
    }

    private void FrissitButton_Click(object sender, RoutedEventArgs e)
    {
      // Passing the current row keeps the same erv_kezd selected after the reload.
      EditableMunkVegHelyRecord aktrec = (EditableMunkVegHelyRecord)m_MunkVegHelysView.CurrentItem;
      LoadDataToGrid(m_DolgAlkId, aktrec);
    }

    private void TarolButton_Click(object sender, RoutedEventArgs e)
    {
      string hiba = string.Empty;

      // Operation code 0 inserts a new entry and 1 updates an existing one. Deletion uses 2. On
      // failure, hiba receives the error text.
      if (dbclient.MunkVegHelyMuv(m_MunkVegHelyRecord.Record, m_MunkVegHelyRecord.UjMunkVegHely ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hiba))
      {
        // Edit mode is left and the edit committed before the reload. The reload then reselects
        // the saved record by its erv_kezd.
        m_MunkVegHelyRecord.InEditMode = false;
        m_MunkVegHelyRecord.EndEdit();
        LoadDataToGrid(m_DolgAlkId, m_MunkVegHelyRecord);
        MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
      }
      else
      {
        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
      }

    }

    private void MegsemButton_Click(object sender, RoutedEventArgs e)
    {
      // For a new record, which was never added to the collection, the grid stays as it was.
      m_MunkVegHelyRecord.InEditMode = false;
      m_MunkVegHelyRecord.CancelEdit();
    }

    private void TorolButton_Click(object sender, RoutedEventArgs e)
    {
      if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
      {
        // Deletes the view's current row, which is not necessarily MunkVegHelyRecord; after
        // success the reload moves to the first row.
        EditableMunkVegHelyRecord aktrec = (EditableMunkVegHelyRecord)m_MunkVegHelysView.CurrentItem;
        string hiba = string.Empty;

        if (!dbclient.MunkVegHelyMuv(aktrec.Record, (short)2, ref hiba))
        {
          MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        else
        {
          LoadDataToGrid(m_DolgAlkId, null);
          MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
        }
      }
    }

    private bool m_TelephelyPopupVisible = false;
    /// <summary>
    /// Change is raised only when the value actually changes.
    /// </summary>
    public bool TelephelyPopupVisible { get => m_TelephelyPopupVisible; set { if (m_TelephelyPopupVisible == value) return; m_TelephelyPopupVisible = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("TelephelyPopupVisible")); } }

    private wind_telephely telephelywind = null;

    private void TelephelyVisszaAd()
    {
      // If nothing is selected in the site list, TelephelyId stays unchanged and the popup stays
      // open.
      if (telephelywind.TRecords.CurrentItem != null)
      {
        m_MunkVegHelyRecord.TelephelyId = ((EditableTelephelyRecord)telephelywind.TRecords.CurrentItem).TelephelyId;
        TelephelyPopupVisible = false;
      }
    }

    private void TelephelyListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      TelephelyVisszaAd();
    }

    private void tbTelephelyNev_GotFocus(object sender, RoutedEventArgs e)
    {
      TelephelyPopupVisible = true;
    }

    private void btnPopupK_Click(object sender, RoutedEventArgs e)
    {
      TelephelyVisszaAd();
    }

    private void btnPopupC_Click(object sender, RoutedEventArgs e)
    {
      TelephelyPopupVisible = false;
    }

    private void tbTelephelyNev_TextChanged(object sender, TextChangedEventArgs e)
    {
      // Forwards the record's TelephelyNev to the site list's Keresett, not the textbox text, so
      // it depends on the binding having already updated the record.
      if (m_MunkVegHelyRecord != null && telephelywind != null) telephelywind.Keresett = m_MunkVegHelyRecord.TelephelyNev;
    }

    private void tbTelephelyNev_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Return or Tab takes the selected site only when a name has been typed; Escape closes the
      // popup without changing the record.
      if (Key.Return == e.Key || Key.Tab == e.Key)
      {
        if (!string.IsNullOrWhiteSpace(MunkVegHelyRecord.TelephelyNev)) TelephelyVisszaAd();
      }
      else
      {
        if (Key.Escape == e.Key)
        {
          TelephelyPopupVisible = false;
        }
      }
    }

    private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
    {
      OsszesPopupLetilt();
    }

    private void OsszesPopupLetilt()
    {
      TelephelyPopupVisible = false;
    }


    private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      OsszesPopupLetilt();
    }

    private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      // With Alt held, WPF reports the letter in SystemKey rather than Key. The Modifiers check is
      // exact, so Alt+Shift or Ctrl+Alt combinations are ignored. Raising Click runs the same
      // handlers as a mouse click, and the IsEnabled checks keep disabled buttons from firing.
      if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
      {
        switch (e.SystemKey)
        {
          case Key.T:
            if (TarolButton.IsEnabled)
            {
              // Alt+T also needs Tarolhat, so it does nothing while any validation error is
              // pending.
              if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
            }

            break;
          case Key.S:
            if (MegsemButton.IsEnabled)
            {
              MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
            }

            break;
          case Key.J:
            if (UjMunkVegHelyButton.IsEnabled) UjMunkVegHelyButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjMunkVegHelyButton));
            break;
          case Key.M:
            if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
            break;
          case Key.R:
            if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
            break;
        }

      }
    }

    private void Validation_Error(object sender, ValidationErrorEventArgs e)
    {
      // Added increments and any other action decrements; for example two errors added and one
      // removed leaves 1, so Tarolhat stays false.
      if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
      else m_ErrorCount--;

      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
    }




    #region IDisposable Support
    private bool disposed = false;

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      // A second call returns at once, so the handlers are detached only once.
      if (disposed)
        return;

      if (iw != null)
      {
        iw.LocationChanged -= iw_LocationChanged;
        iw.SizeChanged -= iw_SizeChanged;
      }

      // telephelywind is used without a null check here, then cleared; stTelephely.Children.Clear
      // removes the site control from the visual tree.
      telephelywind.TelephelyListDataGrid.MouseDoubleClick -= TelephelyListDataGrid_MouseDoubleClick;
      telephelywind = null;
      stTelephely.Children.Clear();
      // Drops every subscriber to this control's change notifications at once.
      PropertyChanged = null;

      PreviewKeyDown -= UserControl_PreviewKeyDown;

      m_MunkVegHelys.Clear();
      // After this, VanMunkVegHely returns false because the collection is null.
      m_MunkVegHelys = null;

      // Without this, the application-wide event would keep a reference to the disposed control.
      Application.Current.Deactivated -= Current_Deactivated;
      disposed = true;
    }
    #endregion

  }
}
