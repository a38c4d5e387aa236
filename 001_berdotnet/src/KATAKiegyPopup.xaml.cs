/*
 * Edits one EditableKATAKiegyRecord in a modal window bound to itself. BeginEdit opens the
 * session, and it ends in EndEdit after a successful save or in CancelEdit on any other way out.
 * Binding validation errors are counted to drive Tarolhat. The save button and Alt+T both lead to
 * TarolButton_Click, which writes through the berdataprovider.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace berdotnet
{
    public partial class KATAKiegyPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;
        private EditableKATAKiegyRecord m_KATAKiegyRecord;
        berdataprovider dbclient = null;

        public KATAKiegyPopup(berdataprovider DBClient,EditableKATAKiegyRecord kiegyrec)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_KATAKiegyRecord = kiegyrec;
            m_KATAKiegyRecord.BeginEdit();
            // Closing from the title bar leaves DialogResult null, so the pending edit is rolled
            // back here. Both buttons set DialogResult first, so a saved or already cancelled edit
            // is not cancelled again.
            this.Closing += (s, e) => { if (this.DialogResult == null) m_KATAKiegyRecord.CancelEdit(); };
            m_KATAKiegyRecord.IsValid();
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat { get { return m_ErrorCount == 0; } }

        public EditableKATAKiegyRecord KATAKiegyRecord
        {
            get { return m_KATAKiegyRecord; }
            set
            {
                m_KATAKiegyRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("KATAKiegyRecord"));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added raises the count and each removal lowers it. For example, two faulty
            // fields give 2 and fixing one gives 1; Tarolhat turns true only at 0.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (KATAKiegyRecord.IsValid())
            {
                String hibauzi = String.Empty;
                // A new record goes with the Rogzites code and an existing one with Modositas. On
                // failure the provider's text arrives in hibauzi, and the window stays open with
                // the edit still pending.
                if (dbclient.KATAKiegyMuv(KATAKiegyRecord.Record, KATAKiegyRecord.UjKATAKiegy ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibauzi))
                {
                    // EndEdit precedes setting DialogResult, because that assignment closes the
                    // window and fires Closing.
                    KATAKiegyRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzi, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            KATAKiegyRecord.CancelEdit();
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the letter in SystemKey. The exact comparison means
            // Ctrl+Alt+T does not match, and the shortcut is ignored while errors remain.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat)
                            this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        break;
                }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window can be dragged by pressing the left button anywhere on it.
            this.MouseLeftButtonDown += (a, b) => this.DragMove();
        }
    }
}
