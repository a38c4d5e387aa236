/*
 * Edits one EditableKilepRecord in a dialog: BeginEdit runs on open, EndEdit runs after a
 * successful database write, and CancelEdit runs when the dialog is dismissed. Storing is allowed
 * through Tarolhat, which tracks a count of binding validation errors, and Alt+T raises the same
 * store click. A new record receives its code from the data provider just before it is written.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for KilepPopup.xaml
    /// </summary>
    public partial class KilepPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";

        public String WindowTitle
        {
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
            get { return m_WindowTitle; }
        }

        private berdataprovider dbclient = null;

        public KilepPopup(berdataprovider DBClient, EditableKilepRecord kileprec)
        {
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;

            KilepRecord = kileprec;
            KilepRecord.BeginEdit();
            // Closing without either button leaves DialogResult null and rolls the edit back.
            // Store and cancel set DialogResult first, so this handler doesn't cancel a second
            // time.
            this.Closing += (s, e) => { if (this.DialogResult == null) KilepRecord.CancelEdit(); };
        }

        private EditableKilepRecord m_KilepRecord;

        public EditableKilepRecord KilepRecord
        {
            get { return m_KilepRecord; }
            set
            {
                m_KilepRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("KilepRecord"));
            }
        }

        public bool Tarolhat
        {
            get
            {
                // True while no binding validation errors are outstanding; changes to it are
                // announced from Validation_Error.
                return m_ErrorCount == 0;
            }
        }

        private int m_ErrorCount = 0;

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (KilepRecord.IsValid())
            {
                if (KilepRecord.UjKilep)
                {
                    // A new record's code is fetched before the write, so KilepMuv receives a
                    // complete record.
                    KilepRecord.Record.kilep_kod = dbclient.UjKilepKod(prgvar.IsMinovels);
                }
                string hiba = string.Empty;
                // Passes Rogzites for a new record and Modositas otherwise. On failure, hiba holds
                // the provider's message and the dialog stays open with the edit still pending.
                if (dbclient.KilepMuv(KilepRecord.Record, KilepRecord.UjKilep? (short)MuvType.Rogzites:(short)MuvType.Modositas, ref hiba))
                {
                    KilepRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            KilepRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each added error raises the count and each removed error lowers it, so Tarolhat is
            // true only after every reported error has cleared.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held, WPF reports the key as System and puts the actual key in
                // SystemKey.
                switch (e.SystemKey)
                {
                    case Key.T:
                        // The shortcut stores only while no validation errors remain, matching the
                        // Tarolhat rule.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        break;
                    default:
                        break;

                }
            }
        }

        // Drag window
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Every left-button press that reaches the window starts DragMove.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
    }
}
