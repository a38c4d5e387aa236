/*
 * Modal window that edits one EditableBjogviszRecord and starts an edit as soon as it is
 * constructed. Tárol re-checks IsValid and then writes the record through BjogviszMuv, using
 * Rogzites for a new record and Modositas otherwise. On success it ends the edit and closes with
 * DialogResult true; on failure it keeps the window open with an error message. Mégsem, or closing
 * the window without a DialogResult, rolls the edit back. A validation error count gates Tarolhat
 * and the Alt+T shortcut, and the window can be dragged with the left mouse button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    public partial class BjogviszPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableBjogviszRecord m_BjogviszRecord;
        /// <summary>
        /// Increased on each Added validation event and decreased on any other. Tarolhat is true
        /// only at 0.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public BjogviszPopup(berdataprovider DBClient, EditableBjogviszRecord bjogviszrec)
        {
            this.InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            BjogviszRecord = bjogviszrec;
            // The edit begins here, so every exit path below must end or cancel it.
            BjogviszRecord.BeginEdit();
            // Closing with DialogResult still null, for example from the title bar, cancels the
            // edit. When a button has set DialogResult, this handler skips, so Mégsem's own
            // CancelEdit is not repeated.
            this.Closing += (s, e) => { if (this.DialogResult == null) BjogviszRecord.CancelEdit(); };
        }

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get
            {
                // Reflects only bound-control validation errors. Record-level checks are made
                // separately by IsValid on save.
                return (m_ErrorCount == 0);
            }
        }

        public EditableBjogviszRecord BjogviszRecord
        {
            get
            {
                return m_BjogviszRecord;
            }
            set
            {
                m_BjogviszRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("BjogviszRecord"));
                }

            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (BjogviszRecord.IsValid())
            {
                string hibauzenet = String.Empty;
                if (dbclient.BjogviszMuv(BjogviszRecord.Record, (BjogviszRecord.UjBjogvisz ? (short)MuvType.Rogzites : (short)MuvType.Modositas), ref hibauzenet))
                {
                    BjogviszRecord.EndEdit();
                    // Setting DialogResult on a dialog closes it. Because the value is non-null,
                    // the Closing handler does not cancel the edit.
                    DialogResult = true;
                }
                else
                {
                    // The window and the edit stay open, so the user can correct the data and
                    // retry.
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }

            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            BjogviszRecord.CancelEdit();
            DialogResult = false;
        }

        /// <summary>
        /// Any action other than Added counts as a removal. Tarolhat is announced after each
        /// change.
        /// </summary>
        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                ++m_ErrorCount;
            else
                --m_ErrorCount;
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Alt alone matches. While Alt is held, the key arrives in SystemKey.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T: // Alt + T
                        // RaiseEvent would fire Click even on a disabled button, so the same gate
                        // is checked here.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
 
            // Hooked on Loaded so the borderless window can be moved by dragging anywhere.
            // DragMove needs the left button down, which holds inside MouseLeftButtonDown.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

    }
}
