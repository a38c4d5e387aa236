/*
 * A modal edit dialog for one EditableJogcimRecord. The constructor starts an edit transaction on
 * the record. The dialog then ends that edit in one of two ways: with EndEdit once the data
 * provider has stored the record, or with CancelEdit when the user cancels or closes the window.
 * The window is its own binding source and raises PropertyChanged for the title, the record and
 * Tarolhat. Tarolhat follows a running count of WPF validation errors and gates the Alt+T shortcut
 * to the store button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace berdotnet
{
    public partial class JogmegnevPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        EditableJogcimRecord m_JogcimRecord;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        string m_WindowTitle = "";
        /// <summary>
        /// Holds the number of validation errors currently shown by bound controls.
        /// Validation_Error keeps it up to date, and Tarolhat is true only while it is zero.
        /// </summary>
        int m_ErrorCount = 0;
        berdataprovider dbclient = null;

        public JogmegnevPopup(berdataprovider DBClient, EditableJogcimRecord jogcrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            this.JogcimRecord = jogcrec;
            this.JogcimRecord.BeginEdit();
            // Closing with DialogResult still null (for example from the title bar) rolls the
            // record back. Once TarolButton or MegsemButton has set DialogResult, this handler
            // does nothing, so no second CancelEdit runs.
            this.Closing += (s, e) => { if (this.DialogResult == null) this.JogcimRecord.CancelEdit(); };

        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableJogcimRecord JogcimRecord
        {
            get { return m_JogcimRecord; }
            set
            {
                m_JogcimRecord = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("JogcimRecord"));
                }
            }
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // WPF reports Alt-modified keys in SystemKey rather than Key, which is why the switch
            // reads SystemKey.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        if (this.Tarolhat)
                            this.TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // After loading, pressing the left mouse button on the window starts a drag of the
            // whole window.
            this.MouseLeftButtonDown += delegate { this.DragMove(); };
        }

        private void TarolButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string hiba = string.Empty;
            // JogcimMuv gets operation code 1 and writes its error text into hiba on failure. On
            // failure the edit stays open so the user can correct the data and press store again.
            if (!dbclient.JogcimMuv(this.JogcimRecord.Record,1,ref hiba))
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                this.JogcimRecord.EndEdit();
                this.DialogResult = true;
            }
        }

        private void MegsemButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.JogcimRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Each error added raises the count and each removed one lowers it. For example, two
            // invalid fields give 2, and fixing one gives 1, so Tarolhat stays false.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                this.m_ErrorCount++;
            else
                this.m_ErrorCount--;
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }


    }
}
