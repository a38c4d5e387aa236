/*
 * Edits a single remark record in a modal dialog. The record's edit starts in the constructor, and
 * on a successful save through BMegjMuv it is committed and DialogResult is set to true. Any other
 * way of closing cancels the edit. Validation errors from the bindings are counted to drive
 * Tarolhat, and Alt+T and Alt+S trigger the two buttons.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
  /// <summary>
  /// Interaction logic for SzamsorMegjPopup.xaml
  /// </summary>
  public partial class SzamsorMegjPopup : Window, INotifyPropertyChanged
  {
    private string m_WindowTitle = "";
    private EditableSzamsorMegjegyzesRecord m_BMegjRecord;
    public event PropertyChangedEventHandler PropertyChanged;
    private int m_ErrorCount = 0;
    berdataprovider dbclient = null;

    public SzamsorMegjPopup(berdataprovider DBClient, EditableSzamsorMegjegyzesRecord bmegjrec)
    {
      this.InitializeComponent();
      this.DataContext = this;
      dbclient = DBClient;
      BMegjRecord = bmegjrec;
      BMegjRecord.BeginEdit();
      // Setting DialogResult closes the window with a non-null value. So only closes that bypass
      // both buttons, such as the title bar, reach this CancelEdit and roll the record back.
      this.Closing += (s, e) => { if (this.DialogResult == null) BMegjRecord.CancelEdit(); };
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

    public bool Tarolhat
    {
      get { return (m_ErrorCount == 0); }
    }

    public EditableSzamsorMegjegyzesRecord BMegjRecord
    {
      get { return m_BMegjRecord; }
      set
      {
        m_BMegjRecord = value;
        if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("BMegjRecord"));
      }
    }

    private void Validation_Error(object sender, ValidationErrorEventArgs e)
    {
      // Counts open binding errors. For example, two invalid fields give 2, and fixing one leaves
      // 1, so Tarolhat stays false until the count returns to 0.
      if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
    }

    private void TarolButton_Click(object sender, RoutedEventArgs e)
    {
      if (BMegjRecord.IsValid()) {
        string hText = string.Empty;
        // UjBMegj selects insert or update. On failure, the edit is not ended, so the user can
        // correct it or cancel.
        if (dbclient.BMegjMuv(BMegjRecord.Record, BMegjRecord.UjBMegj ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hText))
        {
          BMegjRecord.EndEdit();
          DialogResult = true;
        }
        else
        {
          MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hText, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
      }
      else
      {
        MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    private void MegsemButton_Click(object sender, RoutedEventArgs e)
    {
      BMegjRecord.CancelEdit();
      DialogResult = false;
    }

    private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
      {
        // While Alt is held, WPF reports the key in SystemKey rather than Key.
        switch (e.SystemKey)
        {
          case Key.T:
            // The shortcut checks Tarolhat, so it cannot save while errors are counted. Raising
            // Click runs the same handler as the button.
            if (this.Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
            break;
          case Key.S:
            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
            break;
        }
      }
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      this.MouseLeftButtonDown += (a, b) =>
      {
        this.DragMove();
      };
    }
  }
}
