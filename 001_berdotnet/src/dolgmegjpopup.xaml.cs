/*
 * Runs a modal dialog that edits one EditableDolgozoMegjegyzesRecord and stores it with the
 * berdataprovider. An edit is begun on the record when the window is built. Saving validates the
 * record, sends it as a new or changed row, and only after the provider succeeds commits the edit
 * and closes with a true result. Cancelling, or closing the window otherwise, cancels the edit.
 * Validation errors raised by bindings are tallied to drive Tarolhat, and Alt+T and Alt+S trigger
 * the save and cancel buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
    public partial class DolgMegjPopup : Window, INotifyPropertyChanged
    {
        #region PROPERTIES DEFITIONS
        private string m_WindowTitle = "";
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set 
            { 
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }
        /// <summary>
        /// Running total of binding validation errors; saving is allowed only when it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        public bool Tarolhat
        {
            get { return (m_ErrorCount == 0); }
        }
        public event PropertyChangedEventHandler PropertyChanged = null;

        private EditableDolgozoMegjegyzesRecord m_DolgMegjRecord; 
        public EditableDolgozoMegjegyzesRecord DolgMegjRecord
        {
            get { return m_DolgMegjRecord; }
            set 
            { 
                m_DolgMegjRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgMegjRecord"));
            }
        }

        #endregion

        berdataprovider dbclient = null;

        /// <summary>
        /// Binding the window to itself exposes WindowTitle, DolgMegjRecord and Tarolhat to the
        /// bindings. Calling BeginEdit here pairs with exactly one EndEdit or CancelEdit on every
        /// exit path.
        /// </summary>
        public DolgMegjPopup(berdataprovider DBClient, EditableDolgozoMegjegyzesRecord dolgmegjrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            DolgMegjRecord = dolgmegjrec;
            DolgMegjRecord.BeginEdit();
            // A null DialogResult means neither button closed the window, so unsaved changes are
            // discarded.
            this.Closing += (s, e) => { if (this.DialogResult == null) DolgMegjRecord.CancelEdit(); };
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added errors increment and removed ones decrement the tally. For example, three
            // added and three removed return it to 0 and re-enable saving. The computed Tarolhat
            // is announced explicitly.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (DolgMegjRecord.IsValid())
            {
                string hibauzi = string.Empty;
                // UjDolgMegj selects Rogzites for a new note and Modositas for an existing one. A
                // false return keeps the window open, shows the provider's hibauzi text, and
                // leaves the edit uncommitted.
                if (dbclient.DolgMegjMuv(DolgMegjRecord.Record, DolgMegjRecord.UjDolgMegj ? (short) MuvType.Rogzites : (short) MuvType.Modositas ,ref hibauzi))
                {
                    DolgMegjRecord.EndEdit();
                    // Assigning DialogResult closes the dialog, and the non-null value stops the
                    // Closing handler from cancelling.
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzi, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DolgMegjRecord.CancelEdit();
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt combinations arrive with the real key in SystemKey. The save shortcut is
            // honoured only while there are no validation errors.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Dragging with the left mouse button anywhere on the window moves it.
            MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
    }
}
