/*
 * Edits one time-frame record in a modal dialog bound to itself and stores it through the data
 * provider's IdokeretMuv call. The constructor opens the edit, and it ends with EndEdit after a
 * successful store, with CancelEdit from Megsem, or with CancelEdit in the Closing handler if the
 * window closes while DialogResult is still null. Validation errors are counted into Tarolhat,
 * which the Alt+T shortcut checks before raising the store button's Click.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for IdokeretPopup.xaml
    /// </summary>
    public partial class IdokeretPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Incremented for each Added validation event and decremented otherwise; Tarolhat reads it
        /// as zero or not.
        /// </summary>
        private int m_ErrorCount = 0;
        private EditableIdokeretRecord m_IdokeretRecord;
        private berdataprovider dbclient = null;

        public IdokeretPopup(berdataprovider DBClient, EditableIdokeretRecord idokeretrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            IdokeretRecord = idokeretrec;
            IdokeretRecord.BeginEdit();
            // Both buttons set DialogResult before the window closes, so this cancels only closes
            // made some other way and never follows EndEdit.
            this.Closing += (s, e) => { if (this.DialogResult == null) IdokeretRecord.CancelEdit(); };
        }

        // Implement INotifyPropertyChanged interface
        public event PropertyChangedEventHandler PropertyChanged;

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
                }
            }
        }

        /// <summary>
        /// There is no setter, so the change notification for it comes from Validation_Error.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableIdokeretRecord IdokeretRecord
        {
            get { return m_IdokeretRecord; }
            set
            {
                m_IdokeretRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IdokeretRecord"));
                }
            }
        }

        void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt must be the only modifier held; in that state the letter is reported in
            // SystemKey.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:   // tárolás
                        // The raised Click runs TarolButton_Click, so the shortcut gets the same
                        // IsValid check.
                        if (this.Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Calling MouseDown/MouseUp event handlers inside results in invalid argument exception
            // as there is a presentation source mismatch between self and this window. So to fix that issue, we have
            // to subscribe self event handler on Load event to ensure proper dispatcher thread is selected.
            this.MouseLeftButtonDown += (a, b) => this.DragMove();
        }

        /// <summary>
        /// Rogzites is sent for a new time frame (UjIdokeret) and Modositas otherwise. If the
        /// provider returns false, ret_msg is shown and the dialog stays open with the edit
        /// pending.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (IdokeretRecord.IsValid())
            {
                string ret_msg = string.Empty;
                if (dbclient.IdokeretMuv(IdokeretRecord.Record, (short)(IdokeretRecord.UjIdokeret ? MuvType.Rogzites : MuvType.Modositas), ref ret_msg))
                {
                    // EndEdit comes first; setting true then closes the dialog, and the Closing
                    // handler skips CancelEdit.
                    IdokeretRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + ret_msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            IdokeretRecord.CancelEdit();
            this.DialogResult = false;
        }

        /// <summary>
        /// Example: errors reported on two fields give a count of 2; clearing one gives 1, so
        /// Tarolhat is still false.
        /// </summary>
        void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                m_ErrorCount++;
            }
            else
            {
                m_ErrorCount--;
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
            }
        }
    }
}
