/*
 * A modal window that edits one EditableAtalanySzamlaRecord inside a BeginEdit/EndEdit/CancelEdit
 * transaction and saves it through the data provider. The constructor starts the edit. Saving
 * passes the record to AtalanySzamlaMuv, then commits and closes with DialogResult true if that
 * succeeds. Cancelling, or closing without a result, rolls the edit back. Binding validation
 * errors are counted to drive Tarolhat, which gates the Alt+T shortcut.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace berdotnet {
    /// <summary>
    /// Interaction logic for AtalanySzamlaPopup.xaml
    /// </summary>
    public partial class AtalanySzamlaPopup : Window, INotifyPropertyChanged {

        private string m_WindowTitle = "";
        private EditableAtalanySzamlaRecord m_AtalanySzamlaRecord;
        /// <summary>
        /// Number of binding validation errors currently shown. It goes up on Added and down on any
        /// other action, and Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        public string WindowTitle {
            get {
                return m_WindowTitle;
            }
            set {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat {
            get {
                return m_ErrorCount == 0;
            }
        }

        public EditableAtalanySzamlaRecord AtalanySzamlaRecord {
            get {
                return m_AtalanySzamlaRecord;
            }
            set {
                m_AtalanySzamlaRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("AtalanySzamlaRecord"));
            }
        }

        public AtalanySzamlaPopup(berdataprovider DBClient, EditableAtalanySzamlaRecord szamlarec) {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_AtalanySzamlaRecord = szamlarec;
            m_AtalanySzamlaRecord.BeginEdit();
            // Closing the window without setting DialogResult rolls back pending edits. The save
            // and cancel buttons set DialogResult first, so this handler does nothing for them.
            this.Closing += (s, e) => { if (this.DialogResult == null) m_AtalanySzamlaRecord.CancelEdit(); };
            m_AtalanySzamlaRecord.IsValid();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e) {
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            // Tarolhat has no setter, so bindings are told to re-read it after every error count
            // change.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e) {
            if (AtalanySzamlaRecord.IsValid()) {
                String results = string.Empty;
                // Operation code 0 is sent for a new record and 1 otherwise. On failure, results
                // receives the text appended to the error message.
                if (dbclient.AtalanySzamlaMuv (AtalanySzamlaRecord.Record, AtalanySzamlaRecord.UjAtalanySzamla ? (short)0 : (short)1, ref results)) {
                    // The edit is committed only after a successful store, so a failed save leaves
                    // it open for another try.
                    AtalanySzamlaRecord.EndEdit();
                    this.DialogResult = true;
                } else {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + results, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            } else {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e) {
            AtalanySzamlaRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt) {
                // While Alt is held, WPF reports the pressed key in SystemKey rather than Key.
                switch (e.SystemKey) {
                    case Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // Pressing the left mouse button anywhere on the window starts a drag, so it can be
            // moved without a title bar.
            this.MouseLeftButtonDown += new MouseButtonEventHandler((a, b) => { DragMove(); });
        }
    }
}
