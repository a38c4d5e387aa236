/*
 * Lets the user edit an EditableOnkentesRecord in a dialog that can roll back. The constructor
 * starts the edit. The save button stores the record through OnkentesMuv and sets DialogResult to
 * true only on success. Closing any other way cancels the edit. The count of validation errors
 * decides whether Alt+T may trigger a save.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for OnkentesPopupWindow.xaml
    /// </summary>
    public partial class OnkentesPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private EditableOnkentesRecord m_OnkentesRecord;
        private string m_WindowTitle = "";
        /// <summary>
        /// Goes up for each added validation error and down for each removed one; Tarolhat is true
        /// only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        public OnkentesPopup(berdataprovider DBClient, EditableOnkentesRecord onkentrec)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;

            OnkentesRecord = onkentrec;
            // Changes made through the bindings after this call can be undone by CancelEdit.
            OnkentesRecord.BeginEdit();
            // Closing from the title bar leaves DialogResult null, so the edit is rolled back.
            this.Closing += (s, e) => { if (this.DialogResult == null) OnkentesRecord.CancelEdit(); };
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableOnkentesRecord OnkentesRecord
        {
            get { return m_OnkentesRecord; }
            set {
                m_OnkentesRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("OnkentesRecord"));
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnkentesRecord.IsValid())
            {
                string voltazhiba = string.Empty;
                // Mode 0 is sent for a new record and 1 for an existing one; on failure voltazhiba
                // holds the text shown in the message.
                if (dbclient.OnkentesMuv(OnkentesRecord.Record, OnkentesRecord.UjOnkentes ? 0 : (short)1, ref voltazhiba))
                {
                    // The edit is committed only after the store succeeds; setting DialogResult
                    // then closes the modal dialog.
                    OnkentesRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + voltazhiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            OnkentesRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat is computed, so its change is announced here for the bindings.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, the key arrives in SystemKey; Alt+T clicks TarolButton only while
            // there are no validation errors.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {

                    case Key.T:
                    {
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                    }
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // az ablak egérrel húzható
            MouseLeftButtonDown += (a, b) => DragMove();
        }
    }
}
