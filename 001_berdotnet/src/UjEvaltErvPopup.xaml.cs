/*
 * Hosts a modal dialog for creating or editing one EditableUjEValtErvRecord. The record enters
 * edit mode in the constructor. It is rolled back on Mégsem or on any close that leaves
 * DialogResult null. Binding validation errors are counted to drive Tarolhat, which also gates the
 * Alt+T shortcut, and Tárol checks the record's own IsValid before writing. The write uses
 * UjEValtErvMuv with MuvType.Rogzites when UjErv is true and MuvType.Modositas otherwise. Only a
 * successful write commits the edit and closes the dialog with true.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for UjEvaltErvPopup.xaml
    /// </summary>
    public partial class UjEvaltErvPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableUjEValtErvRecord m_UjEvaltErvRecord;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Count of current validation errors; storing through the shortcut is allowed only while
        /// it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableUjEValtErvRecord UjEvaltErvRecord
        {
            get { return m_UjEvaltErvRecord; }
            set
            {
                m_UjEvaltErvRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("UjErtvalErvRecord"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public UjEvaltErvPopup(berdataprovider DBClient, EditableUjEValtErvRecord ervrec)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;
            // The field is set directly, so no PropertyChanged is raised for the record here.
            m_UjEvaltErvRecord = ervrec;
            m_UjEvaltErvRecord.BeginEdit();
            // Closing other than through the buttons leaves DialogResult null, so the pending edit
            // is rolled back.
            this.Closing += (s, e) => { if (this.DialogResult == null) m_UjEvaltErvRecord.CancelEdit(); };
            // Called once after BeginEdit, with its result unused.
            m_UjEvaltErvRecord.IsValid();
            
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added increments the count and any other action decrements it. One Added followed by
            // one Removed returns the count to zero and Tarolhat to true.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }



        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // The record's own check runs even when the form shows no binding errors. Failing it
            // shows an error and keeps the dialog open.
            if (UjEvaltErvRecord.IsValid())
            {
                string mu_azon = string.Empty;
                // mu_azon is passed by ref and shown in the error message if the write fails.
                if (dbclient.UjEValtErvMuv(UjEvaltErvRecord.Record, UjEvaltErvRecord.UjErv ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref mu_azon))
                {
                    UjEvaltErvRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + mu_azon, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Rolls back the changes made since the constructor's BeginEdit before closing with
            // false.
            UjEvaltErvRecord.CancelEdit();
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // The shortcut is ignored while validation errors are present, in line
                        // with Tarolhat.
                        if(Tarolhat)
                        TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;

                }
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }

    }
}
