/*
 * Shows a modal, draggable dialog that edits one EditableIskvegRecord and stores it through
 * berdataprovider. The constructor opens an edit session on the record. A successful save closes
 * it with EndEdit. The cancel button, or closing the window without a DialogResult, closes it with
 * CancelEdit instead. Saving sends either a reduced Iskveg_KSH copy or the full record, depending
 * on the record's KSH flag. A running count of validation errors drives Tarolhat, which also gates
 * the Alt+T save shortcut.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for IskvegPopup.xaml
    /// </summary>
    public partial class IskvegPopup : Window, INotifyPropertyChanged
    {
        #region Private data

        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private EditableIskvegRecord m_IskvegRecord;

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructors

        public IskvegPopup(berdataprovider DBClient, EditableIskvegRecord iskvegrec)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;

            IskvegRecord = iskvegrec;
            IskvegRecord.BeginEdit();
            // Setting DialogResult closes the window with a non-null result, so this cancels only
            // when the window is closed some other way, and the cancel button's own CancelEdit is
            // not repeated.
            this.Closing += (s, e) => { if (this.DialogResult == null) IskvegRecord.CancelEdit(); };
        }

        #endregion

        #region Public Properties

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        public EditableIskvegRecord IskvegRecord
        {
            get { return m_IskvegRecord; }
            set {
                m_IskvegRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IskvegRecord"));}
        }

        #endregion

        #region Gombnyomások 

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (IskvegRecord.IsValid())
            {
                string errorMessage = string.Empty;
                bool sikeres = false;
                // With KSH set, only isk_azon, isk_megnev and isk_haszn are copied into a new
                // Iskveg_KSH; otherwise the whole Record is passed. In both cases UjIskveg picks
                // MuvType.Rogzites for a new record and MuvType.Modositas for an existing one,
                // cast to short.
                if (IskvegRecord.KSH)
                {
                    sikeres = dbclient.Iskveg_KSHMuv(new Iskveg_KSH() { isk_azon = IskvegRecord.Record.isk_azon, isk_megnev = IskvegRecord.Record.isk_megnev, isk_haszn = IskvegRecord.Record.isk_haszn }, IskvegRecord.UjIskveg ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errorMessage);
                }
                else
                {
                    sikeres = dbclient.IskvegMuv(IskvegRecord.Record, IskvegRecord.UjIskveg ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errorMessage);
                }

                if (sikeres)
                {
                    // Commits the edit; assigning true then closes the dialog, and the Closing
                    // handler leaves the record alone because the result is no longer null.
                    IskvegRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine,
                        "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            IskvegRecord.CancelEdit();
            this.DialogResult = false;
        }

        #endregion

        #region Validálási szabályok kezelése

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added error raises the count and each Removed one lowers it, so Tarolhat turns
            // true only once every reported error is gone: two added and one removed leave the
            // count at 1.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        #endregion

        #region Billentyűk kezelése

        /// <summary>
        /// Blocks the whole composition if any character is not a digit, so "7" passes but "12a" is
        /// rejected entirely rather than trimmed to "12".
        /// </summary>
        private void tbAzon_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string s = e.Text;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (!Char.IsDigit(c))
                {
                    e.Handled = true;
                    break;
                }
            }
        }

        #endregion

        #region Esemény kezelők

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Alt modifier matches, so Ctrl+Alt+T is ignored; while Alt is held WPF
            // reports the pressed key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        {
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove moves the window for as long as the left mouse button stays pressed.
            MouseLeftButtonDown += (o, args) =>
            {
                DragMove();
            };
        }

        #endregion
    }
}
