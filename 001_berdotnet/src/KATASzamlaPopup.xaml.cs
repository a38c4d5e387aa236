/*
 * A WPF dialog edits an EditableKATASzamlaRecord inside an edit transaction that the constructor
 * opens with BeginEdit. The save path sends the record to dbclient.KATASzamlaMuv and commits with
 * EndEdit only if that call succeeds. The cancel button, or closing while DialogResult is still
 * null, rolls the edit back with CancelEdit. Binding validation errors are counted to derive
 * Tarolhat, which also gates the Alt+T shortcut.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageBox = System.Windows.MessageBox;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for KATASzamlaPopup.xaml
    /// </summary>
    public partial class KATASzamlaPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableKATASzamlaRecord m_KATASzamlaRecord = null;
        /// <summary>
        /// Number of binding validation errors currently active; Tarolhat is true only when this is
        /// zero.
        /// </summary>
        private int m_ErrorCount = 0;
        public event PropertyChangedEventHandler PropertyChanged;

        berdataprovider dbclient = null;

        public KATASzamlaPopup(berdataprovider DBClient, EditableKATASzamlaRecord szamlarec)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this window's own properties.
            DataContext = this;

            dbclient = DBClient;

            m_KATASzamlaRecord = szamlarec;
            m_KATASzamlaRecord.BeginEdit();
            // DialogResult stays null only when the window closes without either button, for
            // example from the title bar. Both buttons set it before closing, so this handler
            // rolls back only in that case.
            this.Closing += (s, e) => { if (this.DialogResult == null) m_KATASzamlaRecord.CancelEdit(); };
            m_KATASzamlaRecord.IsValid();
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat { get { return m_ErrorCount == 0; } }

        public EditableKATASzamlaRecord KATASzamlaRecord
        {
            get { return m_KATASzamlaRecord; }
            set
            {
                m_KATASzamlaRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("KATASzamlaRecord"));
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added raises the count and Removed lowers it. For example, two errors and then one
            // cleared leaves 1, so Tarolhat stays false.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KATASzamlaRecord.IsValid())
            {
                string valaszuzenet = String.Empty;
                // UjKATASzamla chooses Rogzites for a new record and Modositas otherwise. On
                // failure, valaszuzenet carries the reply text into the error message.
                if (dbclient.KATASzamlaMuv(KATASzamlaRecord.Record, KATASzamlaRecord.UjKATASzamla ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref valaszuzenet))
                {
                    // The edit is committed only after the database call succeeds. On failure it
                    // stays open, so the user can correct the data and retry.
                    KATASzamlaRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + valaszuzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult then closes the window, and the Closing handler skips a second
            // CancelEdit because the value is no longer null.
            KATASzamlaRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt combinations arrive in SystemKey rather than Key. The exact comparison ignores
            // Alt combined with other modifiers.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        {
                            // Raising Click runs TarolButton_Click, the same path as pressing the
                            // button, but only while there are no validation errors.
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        }
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Pressing the left mouse button anywhere on the window starts dragging it.
            this.MouseLeftButtonDown += new MouseButtonEventHandler(
                (a, b) =>
                {
                    DragMove();
                }
            );
        }
    }
}
