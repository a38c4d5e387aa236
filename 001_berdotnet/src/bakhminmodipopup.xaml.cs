/*
 * Edits one EditableBakhminRecord in a modal WPF window that binds to its own properties, and
 * passes through a list of EditableHozzatartozoRecord for the view. The record's edit starts in
 * the constructor. It ends through EndEdit once dbclient.BakhminMuv reports success. Otherwise it
 * is undone by CancelEdit, either from MegsemButton or from the Closing hook. Binding validation
 * errors are tallied in Validation_Error, and Tarolhat, which is true only at zero, also decides
 * whether Alt+T acts.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Controls;

namespace berdotnet
{
   /// <summary>
   /// Interaction logic for BakhminModiPopup.xaml
   /// </summary>
   public partial class BakhminModiPopup : Window, System.ComponentModel.INotifyPropertyChanged
   {

      string m_WindowTitle     = "";
      int    m_ErrorCount      = 0;

      EditableBakhminRecord m_BakhminRecord;

      berdataprovider dbclient = null;

      List<EditableHozzatartozoRecord> m_Hozzatartozok = null;

      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

      public BakhminModiPopup(berdataprovider DBClient, EditableBakhminRecord bhrec, List<EditableHozzatartozoRecord> hozzatok)
       {
            InitializeComponent();
            this.DataContext      = this;
            dbclient              = DBClient;
            BakhminRecord         = bhrec;
            BakhminRecord.BeginEdit();
            // The hook fires only when DialogResult is still null, meaning neither button finished
            // the dialog, so an abandoned edit is cancelled exactly once.
            this.Closing += (s, e) => { if (this.DialogResult == null) BakhminRecord.CancelEdit(); };

            // The caller's list reference is kept as is, with no copy and no null check.
            m_Hozzatartozok = hozzatok;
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
         // Added raises the count and every other action lowers it. Raising Tarolhat's change lets
         // bound elements re-read it after each step.
         if ( e.Action == ValidationErrorEventAction.Added ) m_ErrorCount++; else m_ErrorCount--;
         if ( PropertyChanged != null ) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
       }

      public bool Tarolhat 
       {
          get { return m_ErrorCount == 0; }
       }

      public EditableBakhminRecord BakhminRecord
       {
          get { return m_BakhminRecord;  }
          set { m_BakhminRecord = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("BakhminRecord")); }
       }

      /// <summary>
      /// Getter only and no change notification, so bindings see the list given at construction.
      /// </summary>
      public List<EditableHozzatartozoRecord> Hozzatartozok
       {
          get { return m_Hozzatartozok; }
       }

      private void TarolButton_Click(object sender, RoutedEventArgs e)
       {
         if ( BakhminRecord.IsValid() )
          {
             string hibauzi = string.Empty;
             // The operation code depends on UjBakhmin: Rogzites for a new record, Modositas
             // otherwise. hibauzi comes back through ref and is appended to the failure message.
             if ( dbclient.BakhminMuv(BakhminRecord.Record, BakhminRecord.UjBakhmin ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibauzi) ) 
              {
                 BakhminRecord.EndEdit();
                 // EndEdit runs before DialogResult, because setting DialogResult closes the
                 // window and triggers the Closing hook.
                 DialogResult = true;
              }
             else MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzi, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
          }
         else MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
       }

      private void MegsemButton_Click(object sender, RoutedEventArgs e)
       {
         BakhminRecord.CancelEdit();

         DialogResult = false;
       }

      private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
       {
         // Only a bare Alt counts. WPF puts the pressed letter in SystemKey when Alt is down.
         if ( e.KeyboardDevice.Modifiers == ModifierKeys.Alt )
          {
             switch ( e.SystemKey )
              {
                 case Key.T: if ( Tarolhat ) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton)); break;
                 case Key.S: MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton)); break;
              }
          }
       }

      private void Window_Loaded(object sender, RoutedEventArgs e)
       {
          // DragMove lets a left press anywhere on the window that is not handled by a child move
          // the window.
          this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
       }

   }
}
