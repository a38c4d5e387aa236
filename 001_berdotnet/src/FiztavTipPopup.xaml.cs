/*
 * Edits one EditableFiztavTipRecord in a modal dialog and saves it with
 * berdataprovider.FiztavTipMuv. The record's edit is opened in the constructor and ends once:
 * EndEdit after a successful save, or CancelEdit from the cancel button or from a close without
 * DialogResult. Bound-control validation errors are tallied so Tarolhat can block the Alt+T save
 * shortcut while any remain.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
    public partial class FiztavTipPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        public string WindowTitle
        {
            set
            {
                this.m_WindowTitle = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
                }
            }
            get
            {
                return m_WindowTitle;
            }
        }
        /// <summary>
        /// Running balance of validation errors reported through Validation_Error; it reaches 0
        /// again only when each Added error has a matching removal.
        /// </summary>
        private int m_ErrorCount = 0;
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private berdataprovider dbclient = null;

        public FiztavTipPopup(berdataprovider DBClient, EditableFiztavTipRecord fiztavrec)
        {
            InitializeComponent();
            // The window is its own binding source for WindowTitle, FiztavRecord and Tarolhat.
            DataContext = this;
            dbclient = DBClient;
            FiztavRecord = fiztavrec;
            FiztavRecord.BeginEdit();
            this.Closing += (s, e) => { if (this.DialogResult == null) FiztavRecord.CancelEdit(); };
        }
        
        private EditableFiztavTipRecord m_FiztavRecord;
        public EditableFiztavTipRecord FiztavRecord
        {
            get {
                return m_FiztavRecord;
            }
            set {
                m_FiztavRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FiztavRecord"));
                }
            }
        }
        
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (FiztavRecord.IsValid())
            {
                string result = String.Empty;
                // Rogzites when UjFiztavTip is set, Modositas otherwise; on failure result holds
                // the message shown below.
                if (dbclient.FiztavTipMuv(FiztavRecord.Record, FiztavRecord.UjFiztavTip ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref result))
                {
                    FiztavRecord.EndEdit();

                    // Setting DialogResult closes the dialog; the Closing handler then sees a
                    // non-null result and leaves the committed record alone.
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + result, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Rolls back first, then closes with false, so the record returns to its values from
            // before BeginEdit.
            FiztavRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
            {
                // Lets anything bound to Tarolhat re-read it after every change to the count.
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:    // Alt +T (tárolás)
                        if (this.Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Registered once the window has loaded; a left-button press on the window surface then
        /// drags the whole window.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Drag Window
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }
    }
}
