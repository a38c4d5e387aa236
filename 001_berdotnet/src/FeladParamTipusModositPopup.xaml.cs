/*
 * Lets the user edit a parameter type record in a modal dialog, following the same edit lifecycle
 * as the parameter dialog. BeginEdit runs on open, EndEdit on a successful save, and CancelEdit on
 * the cancel button or on a close without a DialogResult. There is no formula editor and no code
 * generation here; the record is stored as it stands through FeladParamTipusMuv, and a validation
 * error counter gates the Alt+T shortcut.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for FeladParamTipusModositPopup.xaml
    /// </summary>
    public partial class FeladParamTipusModositPopup : Window, INotifyPropertyChanged
    {
        private EditableFeladParamTipusRecord m_FeladParamTipusRecord;

        private String m_WindowTitle = "";
        private Int32 m_ErrorCount = 0;

        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public FeladParamTipusModositPopup(berdataprovider DBClient, EditableFeladParamTipusRecord fptiprec)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            // The field is assigned directly, so no PropertyChanged is raised for
            // FeladParamTipusRecord at this point.
            m_FeladParamTipusRecord = fptiprec;
            // With the flag cleared, the save below uses Modositas unless the flag is set again
            // after construction.
            m_FeladParamTipusRecord.UjFeladParamTipus = false;
            FeladParamTipusRecord.BeginEdit();
            // Only a close that bypassed both buttons leaves DialogResult null, so the edit is
            // rolled back exactly once.
            this.Closing += (s, e) => { if (this.DialogResult == null) FeladParamTipusRecord.CancelEdit(); };
        }

        public String WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public EditableFeladParamTipusRecord FeladParamTipusRecord
        {
            get
            {
                return m_FeladParamTipusRecord;
            }
            set
            {
                m_FeladParamTipusRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FeladParamTipusRecord"));
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, the letter arrives in SystemKey. Alt combined with any other modifier
            // does not match.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T: // Tárolás
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += (a, b) => DragMove();
        }

        public Boolean Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Tarolhat turns true again only when every added error has also been removed and the
            // count is back to zero.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (FeladParamTipusRecord.IsValid())
            {
                String sische = String.Empty;

                // sische is filled by the provider with the error text shown if the save fails.
                if (dbclient.FeladParamTipusMuv(FeladParamTipusRecord.Record, FeladParamTipusRecord.UjFeladParamTipus ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref sische))
                {
                    FeladParamTipusRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    // The dialog stays open with the edit still in progress.
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + sische, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // The edit is cancelled here, and DialogResult false then closes the window. The
            // Closing handler sees a non-null result and does not cancel again.
            FeladParamTipusRecord.CancelEdit();
            DialogResult = false;
        }

    }
}
