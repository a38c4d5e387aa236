/*
 * Shows a modal dialog that edits one EditableDolgLetiltSzunetRecord and saves it through the
 * berdataprovider. The constructor starts an edit on the record. The store button validates the
 * record and writes it as a new or modified row. On success it commits the edit and closes the
 * dialog with a true result. The cancel button, or closing the window any other way, cancels the
 * edit. Binding validation errors are counted so Tarolhat can report whether saving is allowed,
 * and Alt+T and Alt+S work the two buttons from the keyboard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
    public partial class DolgLetiltSzunetPopup : Window, INotifyPropertyChanged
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
        /// Net count of binding validation errors now on the form; Tarolhat is true only while it
        /// is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        public bool Tarolhat
        {
            get { return (m_ErrorCount == 0); }
        }
        public event PropertyChangedEventHandler PropertyChanged = null;

        private EditableDolgLetiltSzunetRecord m_DolgLetiltSzunetRecord; 
        public EditableDolgLetiltSzunetRecord DolgLetiltSzunetRecord
        {
            get { return m_DolgLetiltSzunetRecord; }
            set 
            { 
                m_DolgLetiltSzunetRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgLetiltSzunetRecord"));
            }
        }

        #endregion

        berdataprovider dbclient = null;

        /// <summary>
        /// The window is its own DataContext, so bindings resolve WindowTitle, the record and
        /// Tarolhat. The edit begins here, so each way out of the dialog ends it once: EndEdit on a
        /// successful save, CancelEdit from the cancel button or from the Closing handler.
        /// </summary>
        public DolgLetiltSzunetPopup(berdataprovider DBClient, EditableDolgLetiltSzunetRecord dolgszunetrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            DolgLetiltSzunetRecord = dolgszunetrec;
            DolgLetiltSzunetRecord.BeginEdit();
            // DialogResult is still null only when the window closes without either button setting
            // it, such as through the title bar, so the pending edit is rolled back.
            this.Closing += (s, e) => { if (this.DialogResult == null) DolgLetiltSzunetRecord.CancelEdit(); };
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added raises the count and each removal lowers it. For example, two errors
            // added and one cleared leave 1, so Tarolhat stays false. Tarolhat has no setter, so
            // its change is announced here.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (DolgLetiltSzunetRecord.IsValid())
            {
                string hibauzi = string.Empty;
                // New records are sent as Rogzites and existing ones as Modositas. On failure the
                // provider's hibauzi text is appended to the message, and the dialog stays open
                // with the edit still pending.
                if (dbclient.DolgLetiltSzunetMuv(DolgLetiltSzunetRecord.Record, DolgLetiltSzunetRecord.UjDolgLetiltSzunet ? (short) MuvType.Rogzites : (short) MuvType.Modositas ,ref hibauzi))
                {
                    DolgLetiltSzunetRecord.EndEdit();
                    // Setting DialogResult closes the window, and because it is no longer null,
                    // the Closing handler does not cancel the edit just committed.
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
            DolgLetiltSzunetRecord.CancelEdit();
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the pressed key in SystemKey rather than Key. Alt+T
            // does nothing while validation errors remain, and Alt+S always cancels.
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
            // Lets the user move the window by pressing the left mouse button anywhere on it.
            MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
    }
}
