/*
 * Runs a modal dialog that edits one record in place, bracketing the edit with BeginEdit, then
 * EndEdit or CancelEdit. The Save button checks IsValid and sends the record to the data provider
 * as an insert or an update. On success it ends the edit and sets DialogResult to true. The Cancel
 * button cancels the edit, and so does closing the window without a result. Binding validation
 * errors are counted, and Tarolhat is true only while that count is zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for DolgAlkMegjPopup.xaml
    /// </summary>
    public partial class DolgAlkMegjPopup : Window , System.ComponentModel.INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        /// <summary>
        /// Number of binding validation errors currently present: Validation_Error raises it on
        /// Added and lowers it otherwise.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private EditableDolgAlkMegjegyzesRecord m_DolgAlkMegjRecord;

        public DolgAlkMegjPopup(berdataprovider DBClient, EditableDolgAlkMegjegyzesRecord dolgalkmegjrec)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;
            DolgAlkMegjRecord = dolgalkmegjrec;
            // The edit is opened here, before the window is shown, so that the later EndEdit or
            // CancelEdit calls always have an open edit to close.
            DolgAlkMegjRecord.BeginEdit();
            // DialogResult is still null only when neither button closed the window, for example
            // when the title-bar close is used. The edit is cancelled then. The buttons have
            // already ended or cancelled it themselves before setting a non-null result.
            this.Closing += (s, e) => { if (this.DialogResult == null) DolgAlkMegjRecord.CancelEdit(); };
        }
        #region Public Properties

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            // Two errors added and then one removed leaves the count at 1, so Tarolhat is false
            // until the second error is removed as well.
            get { return m_ErrorCount == 0; }
        }

        public EditableDolgAlkMegjegyzesRecord DolgAlkMegjRecord
        {
            get { return m_DolgAlkMegjRecord; }
            set
            {
                m_DolgAlkMegjRecord = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("DolgAlkMegjRecord"));
            }
        }

        #endregion Public Properties

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #region Event Handlers

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Any action other than Added is treated as a removal.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            // Tarolhat is computed on each read, so this notification is what makes bindings to it
            // read the new count.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (DolgAlkMegjRecord.IsValid())
            {
                string result = string.Empty;
                // New records are sent with the Rogzites operation code and existing ones with
                // Modositas. On failure, result carries the provider's message, which is shown to
                // the user.
                if (dbclient.DolgAlkMegjMuv(DolgAlkMegjRecord.Record, DolgAlkMegjRecord.UjDolgAlkMegj ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref result))
                {
                    DolgAlkMegjRecord.EndEdit();
                    // Setting DialogResult closes the dialog. Closing then sees a non-null result
                    // and does not cancel the already-ended edit.
                    DialogResult = true;
                }
                else
                {
                    // On failure the edit stays open and the dialog stays up, so the user can
                    // correct the data and save again.
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + result,
                        "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!",
                        "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }


        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DolgAlkMegjRecord.CancelEdit();
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Equality means Alt alone, so Alt+Shift+T does not match. While Alt is held, WPF
            // reports the letter in SystemKey rather than in Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Once loaded, a left-button press anywhere that no child control handles starts
            // dragging the window.
            MouseLeftButtonDown += (a, b) => {  DragMove(); };
        }
        #endregion Event Handlers

    }

}
