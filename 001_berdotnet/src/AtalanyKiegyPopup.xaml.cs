/*
 * Edits one EditableAtalanyKiegyRecord in a modal dialog and stores it through berdataprovider.
 * The constructor opens an edit on the record. The store button validates the record and passes it
 * to AtalanyKiegyMuv; on success it ends the edit and closes with DialogResult true. The cancel
 * button, or any other way of closing, rolls the edit back. The window counts binding validation
 * errors to drive the Tarolhat flag, which gates the Alt+T shortcut.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace berdotnet
{
    public partial class AtalanyKiegyPopup : Window, INotifyPropertyChanged
    {
        // Saját tulajdonságok:
        EditableAtalanyKiegyRecord m_AtalanyKiegyRecord;
        public event PropertyChangedEventHandler PropertyChanged;
        private string m_WindowTitle = String.Empty;
        /// <summary>
        /// Number of binding validation errors the window's controls currently report; Tarolhat is
        /// true only while this is zero.
        /// </summary>
        private Int32 m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        public AtalanyKiegyPopup(berdataprovider DBClient, EditableAtalanyKiegyRecord kiegyrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_AtalanyKiegyRecord = kiegyrec;
            m_AtalanyKiegyRecord.BeginEdit();
            // If DialogResult is still null at closing, neither button set it, so the edit begun
            // above is rolled back; the buttons set DialogResult before closing, so their outcome
            // is kept.
            this.Closing += (s, e) => { if (this.DialogResult == null) m_AtalanyKiegyRecord.CancelEdit(); };
            // The result is discarded here; the store button validates again before saving.
            m_AtalanyKiegyRecord.IsValid();
        }

        #region = Properties =========================================

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }
        public Boolean Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public EditableAtalanyKiegyRecord AtalanyKiegyRecord
        {
            get { return m_AtalanyKiegyRecord; }
            set
            {
                m_AtalanyKiegyRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AtalanyKiegyRecord"));
            }
        }
        #endregion

        private void Validation_Error(Object sender, ValidationErrorEventArgs e)
        {
            // Added increments and the other action decrements, so two errors followed by one
            // removal leave 1 and keep saving disabled.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (AtalanyKiegyRecord.IsValid())
            {
                string s=String.Empty;
                // A new record is stored with MuvType.Rogzites and an existing one with
                // MuvType.Modositas; s receives the error text shown below when the call returns
                // false.
                if (dbclient.AtalanyKiegyMuv(AtalanyKiegyRecord.Record, AtalanyKiegyRecord.UjAtalanyKiegy?(short)MuvType.Rogzites:(short)MuvType.Modositas , ref s))
                {
                    AtalanyKiegyRecord.EndEdit();
                    // Setting DialogResult closes the dialog, and because it is no longer null the
                    // Closing handler keeps the ended edit.
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + s, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            AtalanyKiegyRecord.CancelEdit();
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held, WPF reports the pressed letter in SystemKey rather than Key;
                // Alt+T clicks the store button only when Tarolhat is true.
                switch (e.SystemKey)
                {
                    case Key.T:
                        if(Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Pressing the left mouse button anywhere on the window starts a drag move.
            MouseLeftButtonDown += (a, b) => DragMove();
        }
    }
}
