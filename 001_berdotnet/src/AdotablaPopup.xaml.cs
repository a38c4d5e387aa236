// AdotablaPopup.xaml.cs
/////////////////////////////////////////////////////////////

using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class AdotablaPopup : Window, INotifyPropertyChanged
    {
        #region :: VÁLTOZÓK ::
        /// <summary>
        /// Edits one EditableAdotablaRecord in a dialog that is its own DataContext. The
        /// constructor opens an edit on the record. Saving checks IsValid, stores the record
        /// through dbclient.AdotablaMuv, and only on success commits with EndEdit and closes with
        /// DialogResult true. Any other way out rolls the record back with CancelEdit. Binding
        /// validation errors are counted, so Tarolhat, which also gates Alt+T, is true only when no
        /// error is open.
        /// </summary>
        private EditableAdotablaRecord m_AdotablaRecord = null;
        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        #endregion

        #region :: FÜGGVÉNYEK , ELJÁRÁSOK ::
        public AdotablaPopup(berdataprovider DBClient, EditableAdotablaRecord adotablarec)
        {
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            AdotablaRecord = adotablarec;
            AdotablaRecord.BeginEdit();
            // A null DialogResult means neither button closed the window (the title bar did, for
            // example), so the edit is undone here. The cancel button sets false and has already
            // cancelled, so nothing is undone twice.
            this.Closing += (s, e) => { if (this.DialogResult == null) AdotablaRecord.CancelEdit(); };
        }

        public string WindowTitle
        {
            get
            {
                return this.m_WindowTitle;
            }
            set
            {
                this.m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            get
            {
                return (this.m_ErrorCount == 0 );
            }
        }

        public EditableAdotablaRecord AdotablaRecord
        {
            get
            {
                return this.m_AdotablaRecord;
            }
            set
            {
                m_AdotablaRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AdotablaRecord"));
            }
        }
        #endregion

        #region :: EVENT HANDLER ::
        public event PropertyChangedEventHandler PropertyChanged;

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Valóban tárolhatók az adatok?
            if (AdotablaRecord.IsValid())
            {
                string hiba = string.Empty;
                // UjAdotablaSor picks Rogzites for a new row and Modositas otherwise. On failure
                // hiba carries the provider's message, and the edit stays open for a retry.
                if (dbclient.AdotablaMuv(AdotablaRecord.Record,(AdotablaRecord.UjAdotablaSor ? (short)MuvType.Rogzites : (short)MuvType.Modositas), ref hiba))
                {
                    // Committing only after a successful store keeps refused changes out of the
                    // record.
                    AdotablaRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            AdotablaRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added counts a new binding error and Removed counts one that cleared. Two bad fields
            // give 2; fixing one leaves 1, and Tarolhat stays false.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat is computed, so bindings re-read it only after this notification.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        #endregion


        void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the key in SystemKey, not Key. The exact comparison means
            // Ctrl+Alt+T does not trigger it.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => DragMove();
        }
    }
}
