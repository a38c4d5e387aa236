/*
 * Edits card-related fields of an EditableDolgozoRecord in place and saves the whole employee
 * record. If the record arrives in edit mode, blank SzallasKedvez, SzabadidoKedvez and
 * VendeglatasKedvez values are first filled with DolgozoNev, and then BeginEdit is called. Saving
 * serialises DolgEgyeb into Record.dolg_egyeb, calls DolgozoMuv with code 1, and commits with
 * EndEdit on success. Tarolhat combines the count of validation errors with the record's edit
 * mode, and two flags derived from prgvar.Aktidoszak_id let the view vary by period.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;

namespace berdotnet
{
  /// <summary>
  /// Interaction logic for SzepKartyaAdatok.xaml
  /// </summary>
  public partial class SzepKartyaAdatok : UserControl, INotifyPropertyChanged
  {
    private EditableDolgozoRecord m_DolgozoRecord;

    berdataprovider dbclient = null;
    /// <summary>
    /// Count of active binding validation errors, maintained by Validation_Error.
    /// </summary>
    private int m_ErrorCount = 0;
    public event PropertyChangedEventHandler PropertyChanged;
    private bool m_IsSzallasBankszFocused = false;

    public SzepKartyaAdatok(berdataprovider DBClient, EditableDolgozoRecord dolgrec)
    {
      this.InitializeComponent();

      this.DataContext = this;

      dbclient = DBClient;
      DolgozoRecord = dolgrec;

      // The defaults apply only in edit mode and replace null, empty or whitespace-only values.
      // For example, SzallasKedvez "  " becomes DolgozoNev, while "X" is kept.
      if (DolgozoRecord.InEditMode)
      { 
        if (string.IsNullOrWhiteSpace(DolgozoRecord.SzallasKedvez))
          DolgozoRecord.SzallasKedvez = DolgozoRecord.DolgozoNev;
        if (string.IsNullOrWhiteSpace(DolgozoRecord.SzabadidoKedvez))
          DolgozoRecord.SzabadidoKedvez = DolgozoRecord.DolgozoNev;
        if (string.IsNullOrWhiteSpace(DolgozoRecord.VendeglatasKedvez))
          DolgozoRecord.VendeglatasKedvez = DolgozoRecord.DolgozoNev;
        DolgozoRecord.BeginEdit();     
      }
    }

    public EditableDolgozoRecord DolgozoRecord
    {
      get { return m_DolgozoRecord; }
      set
      {
        m_DolgozoRecord = value;
        if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecord"));
      }
    }
    
    public bool SzepKartyaBontva { 
      // True for periods up to 2022: 2022 gives true and 2023 gives false.
      get { return prgvar.Aktidoszak_id < 2023; } 
    }

    public bool AktivMagyarorszagKell
    {
      // True from 2025 on: 2024 gives false and 2025 gives true.
      get { return prgvar.Aktidoszak_id > 2024; }
    }

    public bool Tarolhat
    {
      // A record that is not in edit mode cannot be saved, even when there are no validation
      // errors.
      get { return (m_ErrorCount == 0 && m_DolgozoRecord.InEditMode); }
    }

    public bool IsSzallasBankszFocused
    {
      get { return m_IsSzallasBankszFocused; }
      set
      {
        // When the same value is assigned again, the flag is first set to false and notified, and
        // then set back and notified again. Assigning true twice therefore produces a
        // false-then-true change that a binding can react to.
        if (m_IsSzallasBankszFocused == value)
        {
          m_IsSzallasBankszFocused = false;
          if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsSzallasBankszFocused"));
        }
        m_IsSzallasBankszFocused = value;
        if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsSzallasBankszFocused"));
      }
    }

    private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
      {
        switch (e.SystemKey)
        {
          case Key.T:
            if (this.Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
            break;
          case Key.S:
            // Unlike the popup editor, Alt+S is honoured only while MegsemButton is enabled.
            if (MegsemButton.IsEnabled) {
              MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
            }
            break;
        }
      }
    }
    
    private void TarolButton_Click(object sender, RoutedEventArgs e)
    {
      // The extra data must be serialised into dolg_egyeb before DolgozoMuv, or the stored record
      // would carry the previous value.
      m_DolgozoRecord.Record.dolg_egyeb = dbclient.DolgEgyebAdatXmlbe(m_DolgozoRecord.DolgEgyeb);
      string zErrMsg = string.Empty;
      if (dbclient.DolgozoMuv(m_DolgozoRecord.Record, 1, ref zErrMsg))
      {
        MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
        // EndEdit runs only after a successful save; on failure the record stays in edit mode so
        // the user can retry or cancel.
        m_DolgozoRecord.EndEdit();
      }
      else
      {
        MessageBox.Show("Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + zErrMsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
      }      
    }

    private void MegsemButton_Click(object sender, RoutedEventArgs e)
    {
      m_DolgozoRecord.CancelEdit();
    }

    private void Validation_Error(object sender, ValidationErrorEventArgs e)
    {
      if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
    }

    /// <summary>
    /// When the control loads, the focus flag is requested for an editable record and cleared for a
    /// read-only one.
    /// </summary>
    void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      if (this.DolgozoRecord.InEditMode)
        this.IsSzallasBankszFocused = true;
      else
        this.IsSzallasBankszFocused = false;        
    }
  }
}
