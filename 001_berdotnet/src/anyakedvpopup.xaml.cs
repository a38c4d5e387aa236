/*
 * Edits one EditableAnyakedvRecord in a modal WPF window whose bindings resolve against the window
 * itself. The constructor opens an edit on the record. EndEdit closes it after
 * dbclient.AnyakedvMuv succeeds. CancelEdit rolls it back from MegsemButton, or from the Closing
 * hook when no result was set. Validation_Error counts live binding errors, and Tarolhat turns
 * that count into the flag that gates Alt+T.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;

namespace berdotnet
{
   /// <summary>
   /// Interaction logic for AnyakedvPopup.xaml
   /// </summary>
   public partial class AnyakedvPopup : Window, System.ComponentModel.INotifyPropertyChanged
   {
      string m_WindowTitle     = "";
      int    m_ErrorCount      = 0;

      EditableAnyakedvRecord m_AnyakedvRecord;

      berdataprovider dbclient = null;

      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

      public AnyakedvPopup(berdataprovider DBClient, EditableAnyakedvRecord anyakedvrec)
       {
            InitializeComponent();
            this.DataContext = this;
            dbclient         = DBClient;
            AnyakedvRecord   = anyakedvrec;
            AnyakedvRecord.BeginEdit(); 
            // A close without either button leaves DialogResult null, so the edit is rolled back
            // here. Both button handlers set DialogResult, so this hook skips a second CancelEdit.
            this.Closing += (s, e) => { if (this.DialogResult == null) AnyakedvRecord.CancelEdit(); };
       }

      private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
       {
         // The exact comparison ignores Alt combined with another modifier. While Alt is held, WPF
         // reports the letter in SystemKey rather than Key.
         if ( e.KeyboardDevice.Modifiers == ModifierKeys.Alt )
          {
             switch ( e.SystemKey )
              {
                 case Key.T: if ( Tarolhat ) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton)); break;
                 case Key.S: MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton)); break;
              }
          }
       }

      public string WindowTitle
       {
         get { return m_WindowTitle; }
         set 
          {
             m_WindowTitle = value ; if ( PropertyChanged != null ) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
          }
       }

      private void Validation_Error(object sender, ValidationErrorEventArgs e) 
       {
         // Example: two invalid fields give 2, fixing one gives 1, and fixing both gives 0, so
         // Tarolhat turns true.
         if ( e.Action == ValidationErrorEventAction.Added ) m_ErrorCount++; else m_ErrorCount--;
         if ( PropertyChanged != null ) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
       }

      public bool Tarolhat 
       {
          get { return m_ErrorCount == 0; }
       }

      public EditableAnyakedvRecord AnyakedvRecord
       {
          get { return m_AnyakedvRecord;  }
          set { m_AnyakedvRecord = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AnyakedvRecord")); }
       }

      private void TarolButton_Click(object sender, RoutedEventArgs e)
       {
         if ( AnyakedvRecord.IsValid() )
          {
             string hibauzi = string.Empty;
             // UjAnyakedv picks Rogzites for a new record and Modositas otherwise. On a false
             // return, hibauzi holds the text shown in the error box, and the window stays open
             // with the edit still running.
             if ( dbclient.AnyakedvMuv(AnyakedvRecord.Record, AnyakedvRecord.UjAnyakedv ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibauzi) ) 
              {
                 AnyakedvRecord.EndEdit();
                 // Setting DialogResult closes the window, and it works only when the window was
                 // opened with ShowDialog.
                 DialogResult = true;
              }
             else MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzi, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
          }
         else MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
       }

      private void MegsemButton_Click(object sender, RoutedEventArgs e)
       {
         AnyakedvRecord.CancelEdit();

         DialogResult = false;
       }

      private void Window_Loaded(object sender, RoutedEventArgs e)
       {
          this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
       }

   }
}
