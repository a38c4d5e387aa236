/*
 * Edits one e-mail template record in a modal dialog that binds to itself and stores it through
 * the data provider. BeginEdit runs in the constructor, and the edit is closed by EndEdit after a
 * successful EmailSablonMuv call, by CancelEdit from the Megsem button, or by CancelEdit in the
 * Closing handler when the window closes with DialogResult still null. A running count of
 * validation errors drives Tarolhat, which gates the Alt+T store shortcut.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for EmailSablonPopup.xaml
    /// </summary>
    public partial class EmailSablonPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Raised by Validation_Error for each Added event and lowered for each removal; zero means
        /// Tarolhat is true.
        /// </summary>
        private int m_ErrorCount = 0;
        private EditableEmailSablonRecord m_SablonRecord;
        private berdataprovider dbclient = null;

        public EmailSablonPopup(berdataprovider DBClient, EditableEmailSablonRecord sablonrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            SablonRecord = sablonrec;
            SablonRecord.BeginEdit();
            // DialogResult is null only when neither button closed the window, so the edit is
            // cancelled once and never after EndEdit.
            this.Closing += (s, e) => { if (this.DialogResult == null) SablonRecord.CancelEdit(); };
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
        /// Has no setter; Validation_Error raises its change notification whenever the count moves.
        /// </summary>
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableEmailSablonRecord SablonRecord
        {
            get { return m_SablonRecord; }
            set
            {
                m_SablonRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SablonRecord"));
                }
            }
        }

        /// <summary>
        /// The record's own Record object goes to the provider, with Rogzites for a new template
        /// (UjSablon) and Modositas otherwise. A failed call shows ret_msg and keeps the dialog
        /// open so the user can retry or cancel.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (SablonRecord.IsValid())
            {
                string ret_msg = string.Empty;
                if (dbclient.EmailSablonMuv(SablonRecord.Record, (short)(SablonRecord.UjSablon ? MuvType.Rogzites : MuvType.Modositas), ref ret_msg))
                {
                    // EndEdit comes first; then setting true closes the dialog and the Closing
                    // handler leaves the edit alone.
                    SablonRecord.EndEdit();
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
            SablonRecord.CancelEdit();
            this.DialogResult = false;
        }

        /// <summary>
        /// Example: errors added on two fields (count 2), then one removed (count 1): Tarolhat
        /// remains false.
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

        void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt alone matches; the pressed letter arrives in SystemKey while Alt is held.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:   // tárolás
                        // Raising Click sends the shortcut through TarolButton_Click, including
                        // its IsValid check.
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
    }
}
