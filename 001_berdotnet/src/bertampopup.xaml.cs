/*
 * Edits one EditableBertamRecord in a modal WPF window that serves as its own DataContext.
 * BeginEdit is called in the constructor. The edit is completed with EndEdit after
 * dbclient.BertamMuv returns true. It is reverted with CancelEdit on MegsemButton or when the
 * window closes with DialogResult unset. Validation_Error maintains a running error count behind
 * Tarolhat. The Alt+T and Alt+S shortcuts fire the two buttons only while Tarolhat holds and while
 * MegsemButton is enabled, respectively.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace berdotnet
{
   /// <summary>
   /// Interaction logic for BertamPopup.xaml
   /// </summary>
   public partial class BertamPopup : System.Windows.Window, System.ComponentModel.INotifyPropertyChanged
   {
      string m_WindowTitle     = "";
      int    m_ErrorCount      = 0;


      EditableBertamRecord m_BertamRecord;

      berdataprovider dbclient = null;

      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

      public BertamPopup(berdataprovider DBClient, EditableBertamRecord btamrec)
       {
            InitializeComponent();
            this.DataContext      = this;
            dbclient              = DBClient;
            // The field is set directly, so no PropertyChanged is raised for BertamRecord here.
            m_BertamRecord        = btamrec;
            BertamRecord.BeginEdit(); 
            // Reached with DialogResult null only when neither button ended the dialog. The button
            // paths set true or false first, so they are not cancelled again.
            this.Closing += (s, e) => { if (this.DialogResult == null) BertamRecord.CancelEdit(); };
       }

      public string WindowTitle
       {
         get { return m_WindowTitle; }
         set 
          {
             m_WindowTitle = value ; if ( PropertyChanged != null ) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
          }
       }

      public EditableBertamRecord BertamRecord
       {
          get { return m_BertamRecord;  }
          set { m_BertamRecord = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("BertamRecord")); }
       }

      private void TarolButton_Click(object sender, RoutedEventArgs e)
       {
         if ( BertamRecord.IsValid() )
          {
             string hibauzi = string.Empty;
             // A new record goes as Rogzites and an existing one as Modositas. A failed call fills
             // hibauzi, and the edit stays open so the user can retry.
             if ( dbclient.BertamMuv(BertamRecord.Record, BertamRecord.UjBertam ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibauzi) ) 
              {
                 BertamRecord.EndEdit();
                 // Assigning DialogResult closes the window and requires it to have been shown
                 // with ShowDialog.
                 DialogResult = true;
              }
             else MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzi, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
          }
         else MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
       }

      private void MegsemButton_Click(object sender, RoutedEventArgs e)
       {
         BertamRecord.CancelEdit();

         DialogResult = false;
       }

      private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
       {
         // Requires Alt alone. Alt+Shift+T, for example, does nothing. With Alt down, the letter
         // arrives in SystemKey.
         if ( e.KeyboardDevice.Modifiers == ModifierKeys.Alt )
          {
             switch ( e.SystemKey )
              {
                 // Alt+T raises the save click only while Tarolhat reports no validation errors.
                 case Key.T: if ( Tarolhat )
                              {
                                 TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                              }
                             break;
                 // The IsEnabled check keeps Alt+S from firing the click while the button is
                 // disabled.
                 case Key.S: if ( MegsemButton.IsEnabled ) 
                              {
                                 MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton)); 
                              }
                             break;
              }
          }
       }

      private void Window_Loaded(object sender, RoutedEventArgs e)
       {
          // Wired in Loaded so that a left press not handled by a child starts DragMove and moves
          // the window.
          this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
       }

      private void Validation_Error(object sender, ValidationErrorEventArgs e) 
       {
         // Example: a field entering an error adds 1, and leaving it removes 1. Any sequence that
         // clears every error brings the count back to 0, at which point Tarolhat reads true.
         if ( e.Action == ValidationErrorEventAction.Added ) m_ErrorCount++; else m_ErrorCount--;
         if ( PropertyChanged != null ) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
       }

      public bool Tarolhat 
       {
          get { return m_ErrorCount == 0; }
       }
   }
}
