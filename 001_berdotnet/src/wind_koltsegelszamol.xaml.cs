/*
 * Lets the user edit an EditableDolgozoRecord handed in by the caller and write it back through
 * berdataprovider. The record is the same object the caller holds, so any change made here is
 * visible to the caller. An edit session starts in the constructor only if the record is already
 * in edit mode. Saving sends the record to DolgozoMuv with operation code 1, and CancelEdit rolls
 * changes back. Binding validation errors are counted to control Tarolhat.
 */
using System;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace berdotnet
{
  public partial class wind_koltsegelszamol: UserControl, INotifyPropertyChanged
  {
    #region Form properties
    public event PropertyChangedEventHandler PropertyChanged;

    public EditableDolgozoRecord DolgozoRecord
    {
      get
      {
        return m_DolgozoRecord;
      }
      set
      {
        m_DolgozoRecord = value;
        if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecord"));
      }
    }

    public Boolean Tarolhat
    {
      get
      {
        // Saving also needs the record to be in edit mode, so m_DolgozoRecord must be set before
        // this is read.
        return (m_ErrorCount == 0) && (m_DolgozoRecord.InEditMode);
      }
    }
    #endregion

    #region Events
    private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
      {

        // Alt+T fires save only when Tarolhat is true; Alt+S fires cancel only if that button is
        // enabled.
        switch (e.SystemKey)
        {
          case Key.T:
            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
            break;
          case Key.S:
            if (MegsemButton.IsEnabled)
            {
              MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
            }
            break;
        }
      }
    }

    private void TarolButton_Click(object sender, RoutedEventArgs e)
    {
      // DolgEgyeb is serialized into dolg_egyeb so it is stored with the record; code 1 then asks
      // DolgozoMuv to update it.
      m_DolgozoRecord.Record.dolg_egyeb = dbclient.DolgEgyebAdatXmlbe(m_DolgozoRecord.DolgEgyeb);
      string hiba = string.Empty;
      if (dbclient.DolgozoMuv(m_DolgozoRecord.Record, (Int16)1, ref hiba))
      {
        MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        // EndEdit commits the changes on the record after the database write succeeds.
        m_DolgozoRecord.EndEdit();
      }
      else
      {
        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    private void MegsemButton_Click(object sender, RoutedEventArgs e)
    {
      m_DolgozoRecord.CancelEdit();
    }

    private void Validation_Error(object sender, ValidationErrorEventArgs e)
    {
      // Each Added event raises the error count and every other event lowers it, after which
      // bindings re-read Tarolhat.
      if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
      else m_ErrorCount--;

      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
    }
    #endregion

    #region constructor
    public wind_koltsegelszamol(berdataprovider DBClient, EditableDolgozoRecord dolgrec)
    {
      InitializeComponent();

      this.DataContext = this;
      dbclient = DBClient;
      DolgozoRecord = dolgrec;
      // BeginEdit is called only when the caller has already put the record into edit mode, so
      // that Megsem can roll it back.
      if (DolgozoRecord.InEditMode)
      {
        DolgozoRecord.BeginEdit();
      }
    }
    #endregion

 

    #region Internal variables
    private EditableDolgozoRecord m_DolgozoRecord;

    private int m_ErrorCount = 0;

    berdataprovider dbclient = null;
    #endregion
  }
}
