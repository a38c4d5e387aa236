/*
 * A WPF control for viewing and editing one company parameter record through the data provider.
 * The constructor loads the stored record, or starts an empty one if none exists, and m_ujadat
 * records which case applies. Modify starts an edit, Cancel rolls it back, and Save turns the
 * sub-parameters into XML and persists the record. Tarolhat depends on the validation error count
 * and on edit mode, so every handler that changes either one raises a change for Tarolhat to
 * refresh the bindings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace berdotnet
{
    public partial class wind_CegAlltalanosParam : UserControl, INotifyPropertyChanged
   {
      /// <summary>
      /// Validation_Error adds one for each added binding error and removes one for each removed
      /// error, so zero means no field is invalid at the moment.
      /// </summary>
      private int m_ErrorCount    = 0;
      EditableBcegRecord m_BcegRecord = null;
      private berdataprovider dbclient = null;

      public event PropertyChangedEventHandler PropertyChanged;
 
      public wind_CegAlltalanosParam(berdataprovider DBClient)
      {
         InitializeComponent();
         DataContext = this;

         dbclient = DBClient;

         // A null result means no record is stored yet. The mode chosen here (0 for new, 1 for
         // existing) is passed to BcegMuv on save.
         Bceg egrec = dbclient.GetBcegAdat();
         if (egrec == null) 
         {
            m_BcegRecord = new EditableBcegRecord(dbclient);
            m_ujadat     = 0;
         }
         else
         {
            m_BcegRecord = new EditableBcegRecord(dbclient,egrec);
            m_ujadat     = 1;
         }
         // This is read only once, here. VanDevizabanRogzitettAdat raises no change notification,
         // so bindings never see a later change.
         m_VanDevizabanRogzitettAdat = dbclient.CegbenHasznaltDevizat();
      }

      public EditableBcegRecord BcegRecord
      {
         get
         {
            return m_BcegRecord;
         }
         set
         {
            m_BcegRecord = value;
            if (PropertyChanged != null)
               PropertyChanged(this, new PropertyChangedEventArgs("BcegRecord"));
         }
      }

      /// <summary>
      /// Lathato2022 and Lathato2021 are exact opposites. For example, when Aktidoszak_id is 2021,
      /// only Lathato2021 is true.
      /// </summary>
      public bool Lathato2022
      {
          get
          {
              return prgvar.Aktidoszak_id >= 2022;
          }
      }
      public bool Lathato2021
      {
          get
          {
              return prgvar.Aktidoszak_id < 2022;
          }
      }
      private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
      {
         if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
         {
            // While Alt is held, WPF reports the pressed key in SystemKey rather than Key.
            switch (e.SystemKey)
            {
               case System.Windows.Input.Key.T:
                  {
                     // The Tarolhat check makes Alt+T do nothing unless the Save button would be
                     // allowed to save.
                     if (Tarolhat)
                        TarolButton.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Button.ClickEvent, TarolButton));
                     break;
                  }
            }
         }
      }

      private bool m_IsMunkaszamAtveszFocused = false;
      public bool IsMunkaszamAtveszFocused
      {
         get
         {
            return m_IsMunkaszamAtveszFocused;
         }
         set
         {
            // Setting the same value again first announces false and then announces the value. For
            // example, true followed by true still produces a false-to-true change, so focus can
            // be applied again.
            if (m_IsMunkaszamAtveszFocused == value)
            {
               m_IsMunkaszamAtveszFocused = false;
               if (PropertyChanged != null)
                  PropertyChanged(this, new PropertyChangedEventArgs("IsMunkaszamAtveszFocused"));
            }

            m_IsMunkaszamAtveszFocused = value;

            if (PropertyChanged != null)
               PropertyChanged(this, new PropertyChangedEventArgs("IsMunkaszamAtveszFocused"));
         }
      }


      /// <summary>
      /// This starts at 0 and is set to 1 after a successful save, so a new record is saved as new
      /// only once.
      /// </summary>
      private short m_ujadat = 0;
      
      private void TarolButton_Click(object sender, RoutedEventArgs e)
      {
         string hibauzenet = string.Empty;
         // The sub-parameters must be converted to XML before BcegMuv, or the stored record would
         // carry outdated parameter data.
         m_BcegRecord.Record.cegaltpar = dbclient.CegAltParameterXmlbe(m_BcegRecord.CegAltpar);
         if (dbclient.BcegMuv(m_BcegRecord.Record, m_ujadat, ref hibauzenet))
         {
            MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ",System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            // EndEdit runs only after the save succeeds. On failure the record stays in edit mode
            // with the user's changes.
            m_BcegRecord.EndEdit();
            m_ujadat = 1;
            BcegRecord.InEditMode = false;
            dbclient.BCegAltparKiolvas();
            if (PropertyChanged != null)
               PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
         }
         else
         {
            MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
         }
      }

      private void MegsemButton_Click(object sender, RoutedEventArgs e)
      {
         m_BcegRecord.CancelEdit();
         BcegRecord.InEditMode = false;
         if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
      }
      private void ButtonModosit_Click(object sender, RoutedEventArgs e)
      {
         BcegRecord.InEditMode = true;
         BcegRecord.BeginEdit();
         // This goes through the toggling setter, so focus moves to the field even if the flag is
         // already true.
         IsMunkaszamAtveszFocused = true;
         if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
      }
      
      private void Validation_Error(object sender, ValidationErrorEventArgs e)
      {
         if (e.Action == ValidationErrorEventAction.Added)
            m_ErrorCount++;
         else
            m_ErrorCount--;

         if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
      }

      private bool m_VanDevizabanRogzitettAdat = false;
      public bool VanDevizabanRogzitettAdat
      {
         get
         {
            return m_VanDevizabanRogzitettAdat;
         }
      }

      public bool Tarolhat
      {
         get 
         {
            // Saving requires both no validation errors and an active edit started by the Modify
            // button.
            return (m_ErrorCount == 0) && m_BcegRecord.InEditMode;
         }
      }
   }
}
