/*
 * Edits one EditableTamogatottTanfolyamRecord in a modal dialog and saves it with
 * berdataprovider.TamtanfMuv, choosing insert or modify from the record's UjTamtanf flag.
 * BeginEdit in the constructor is ended by EndEdit after a successful save. It is ended by
 * CancelEdit on Mégsem or when the window is closed with DialogResult still null. Binding
 * validation errors are counted to compute Tarolhat. Alt+T triggers Tarol, and Alt+S triggers
 * Mégsem only while that button is enabled.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ExcelClassLib;
using System.Data.SqlClient;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for TamogatottTanfolyamPopup.xaml
    /// </summary>
    public partial class TamogatottTanfolyamPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised for WindowTitle, TanfRecord and Tarolhat so the window's own bindings refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private EditableTamogatottTanfolyamRecord m_TanfRecord;
        private string m_WindowTitle = "";
        /// <summary>
        /// Running total of binding validation errors reported to Validation_Error; Tarolhat is
        /// true only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        berdataprovider dbclient = null;

        public TamogatottTanfolyamPopup(berdataprovider DBClient, EditableTamogatottTanfolyamRecord tanfrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            // Assigned through the field, so no PropertyChanged is raised for TanfRecord here; the
            // getter returns this value immediately below.
            m_TanfRecord = tanfrec;
            
            TanfRecord.BeginEdit();
            // Only a close without a button (DialogResult null) reaches CancelEdit here. Both
            // buttons set DialogResult before the window closes, so their own commit or rollback
            // stands.
            this.Closing += (s, e) => { if (this.DialogResult == null) TanfRecord.CancelEdit(); };
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public EditableTamogatottTanfolyamRecord TanfRecord
        {
            get { return m_TanfRecord; }
            set
            {
                m_TanfRecord = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("TanfRecord"));
            }
        }

        
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // If the record's own IsValid fails, nothing is sent to the provider and only a
            // generic message is shown; the dialog stays open.
            if (TanfRecord.IsValid())
            {
                string lastErrorText = string.Empty;
                // The Int16 action code is raInsert for a new course record and raModify
                // otherwise. lastErrorText comes back by ref for the failure message.
                if (dbclient.TamtanfMuv(TanfRecord.Record, TanfRecord.UjTamtanf ? (Int16)ERowAction.raInsert : (Int16)ERowAction.raModify, ref lastErrorText))
                {
                    // The edit is committed before DialogResult = true closes the dialog. On a
                    // failed call, neither happens and the user can retry.
                    TanfRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + lastErrorText, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Rollback happens before closing, so the Closing handler sees false rather than null
            // and does nothing more.
            TanfRecord.CancelEdit();
            this.DialogResult = false;
        }
       

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // When Alt is held, the letter arrives in SystemKey while Key itself is Key.System.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Here Alt+T raises Click without checking Tarolhat, so storing depends on
                        // the IsValid test inside TarolButton_Click.
                        TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        // Raising ClickEvent directly would bypass the button's disabled state, so
                        // IsEnabled is checked by hand before the shortcut fires Mégsem.
                        if ( MegsemButton.IsEnabled )
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        }
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any left press that no child control handles starts DragMove, so the dialog can be
            // moved by dragging its body.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        /// <summary>
        /// Added errors raise the count and removed errors lower it. Three errors cleared one by
        /// one go 3, 2, 1, 0, and Tarolhat becomes true only at the last step.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Derived from m_ErrorCount on every read; its only change notification is raised by
        /// Validation_Error.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0);
            }
        }
    }
}
