// ArfolyamPopup.xaml.cs
/////////////////////////////////////////////////////////////

using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class ArfolyamPopup : Window, INotifyPropertyChanged
    {
        #region :: VÁLTOZÓK ::
        /// <summary>
        /// Edits one EditableBSzfejArfolyamRecord in a dialog bound to itself. The record is put in
        /// edit mode on construction and validated once. The save button sends it to
        /// dbclient.BSzfejArfolyamMuv with Rogzites or Modositas, then commits with EndEdit and
        /// closes with DialogResult true. The cancel button, and any close without a result, undo
        /// the edit with CancelEdit. An error counter fed by binding validation events drives
        /// Tarolhat, which the Alt+T shortcut checks before saving.
        /// </summary>
        private EditableBSzfejArfolyamRecord m_ArfolyamRecord = null;
        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        #endregion

        #region :: FÜGGVÉNYEK , ELJÁRÁSOK ::
        public ArfolyamPopup( berdataprovider DBClient, EditableBSzfejArfolyamRecord arfrec)
        {
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_ArfolyamRecord = arfrec;
            m_ArfolyamRecord.BeginEdit();
            // Closing while DialogResult is still null, such as from the title bar, rolls the edit
            // back. After either button the result is set, and this does nothing.
            this.Closing += (s, e) => { if (this.DialogResult == null) m_ArfolyamRecord.CancelEdit(); };
            // The result is discarded; the record's validation just runs once, right after
            // BeginEdit.
            m_ArfolyamRecord.IsValid();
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

        public EditableBSzfejArfolyamRecord ArfolyamRecord
        {
            get
            {
                return this.m_ArfolyamRecord;
            }
            set
            {
                m_ArfolyamRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ArfolyamRecord"));
            }
        }
        #endregion

        #region :: EVENT HANDLER ::
        public event PropertyChangedEventHandler PropertyChanged;

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added error raises the count and each Removed one lowers it. Tarolhat turns
            // true only when the count returns to zero.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Valóban tárolhatók az adatok?
            if (ArfolyamRecord.IsValid())
            {
                string hiba = string.Empty;
                // UjArfolyam selects Rogzites for a new record and Modositas otherwise. A failure
                // shows hiba and leaves both the dialog and the edit open.
                if (dbclient.BSzfejArfolyamMuv(ArfolyamRecord.Record, (ArfolyamRecord.UjArfolyam ? (short)MuvType.Rogzites : (short)MuvType.Modositas), ref hiba))
                {
                    // EndEdit follows the successful store, so the record never keeps changes the
                    // database rejected.
                    ArfolyamRecord.EndEdit();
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
            ArfolyamRecord.CancelEdit();
            DialogResult = false;
        }
        #endregion


        void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Checking Tarolhat stops the shortcut from saving while the form shows
                        // errors.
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
