/*
 * A WPF dialog that edits one EditableAlkminRecord and saves it through the berdataprovider passed
 * in. The constructor opens an edit session on the record. Save or cancel then closes it with
 * EndEdit or CancelEdit before setting DialogResult, and a Closing handler cancels the edit when
 * the window closes with no result. Binding validation errors are counted in m_ErrorCount, which
 * drives Tarolhat, and the Alt+T shortcut only fires the save button while that count is zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace berdotnet
{
    public partial class AlkminPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Number of binding validation errors currently active, kept in step by Validation_Error;
        /// Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        public AlkminPopup(berdataprovider DBClient, EditableAlkminRecord alkminrec)
        {
            InitializeComponent();

            // The window is its own DataContext, so XAML bindings resolve against WindowTitle,
            // AlkminRecord and Tarolhat on this class.
            this.DataContext = this;

            dbclient = DBClient;

            AlkminRecord = alkminrec;
            // BeginEdit runs before the user can change anything, so a later CancelEdit can
            // restore the record's starting values.
            AlkminRecord.BeginEdit();
            // Setting DialogResult to true or false closes the window with a non-null result, so
            // this only cancels closes that set no result, such as the title-bar close button.
            this.Closing += (s, e) => { if (this.DialogResult == null) AlkminRecord.CancelEdit(); };
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            // Bound so that saving is blocked while any validation error is shown;
            // Validation_Error raises its change notification.
            get { return m_ErrorCount == 0; }
        }

        private EditableAlkminRecord m_AlkminRecord;
        public EditableAlkminRecord AlkminRecord
        {
            get { return m_AlkminRecord; }
            set
            {
                m_AlkminRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AlkminRecord"));
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // IsValid is checked here as well, because binding errors only cover fields that have
            // been edited through the UI.
            if (AlkminRecord.IsValid())
            {
                string hiba = string.Empty;
                // The operation code is 0 for a new record and 1 for an existing one. hiba
                // receives the error text when the save fails.
                if (dbclient.AlkminMuv(AlkminRecord.Record, (short)(AlkminRecord.UjAlkmin ? 0 : 1), ref hiba))
                {
                    // EndEdit must come before DialogResult, because setting DialogResult closes
                    // the window straight away.
                    AlkminRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // The edit is cancelled here explicitly, and the false result stops the Closing
            // handler from cancelling it a second time.
            AlkminRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added raises the count and every other action lowers it, so each error that is shown
            // and then cleared returns the count to where it was.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Alt exactly, so Alt+Shift+T does not match. While Alt is held,
            // WPF reports the key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T: //T-vel tárolunk
                        // Raising Click sends the shortcut through the same TarolButton_Click
                        // path, including its IsValid check.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove needs the left button to be down, which this handler guarantees; the window
            // can then be dragged from any spot that does not handle the click itself.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
    }
}
