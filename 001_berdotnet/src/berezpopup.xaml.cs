/*
 * Modal edit dialog for an EditableBerezRecord. The constructor binds the window to itself and
 * opens an edit on the record. Storing validates the record, gives a new record its berez_kod from
 * the data provider, and then writes the record through the provider. The cancel button or closing
 * the window rolls the edit back, and a validation error count gates Tarolhat and the Alt+T
 * shortcut.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    public partial class BerezPopup : Window, INotifyPropertyChanged
    {
        #region Members

        public event PropertyChangedEventHandler PropertyChanged;
        private string m_WindowTitle = "";

        private EditableBerezRecord m_BerezRecord;

        /// <summary>
        /// Count of binding validation errors currently active, kept by Validation_Error.
        /// </summary>
        int m_ErrorCount = 0;

        berdataprovider dbclient = null;

        #endregion

        public BerezPopup(berdataprovider DBClient, EditableBerezRecord berezrec)
        {
            InitializeComponent();

            DataContext = this;
            dbclient = DBClient;

            BerezRecord = berezrec;
            BerezRecord.BeginEdit();
            // Closing from the title bar leaves DialogResult null, so the pending edit is
            // cancelled here; both buttons set DialogResult first and bypass this.
            this.Closing += (s, e) => { if (this.DialogResult == null) BerezRecord.CancelEdit(); };
        }

        #region Properties

        public String WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool Tarolhat
        {
            // Has no setter; Validation_Error raises PropertyChanged for this name whenever the
            // count changes.
            get { return m_ErrorCount == 0; }
        }

        public EditableBerezRecord BerezRecord
        {
            get { return m_BerezRecord; }
            set
            {
                m_BerezRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("BerezRecord"));
            }
        }

        #endregion

        #region Events

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (BerezRecord.IsValid())
            {
                if (BerezRecord.UjBerez)
                {
                    // The code is requested before BerezMuv so the record is stored with it; every
                    // click on a new record asks the provider for a code again.
                    BerezRecord.Record.berez_kod = dbclient.UjBerezKod(prgvar.IsPelnevexas);
                }

                string hibastr = string.Empty;
                // New records go with Rogzites and existing ones with Modositas; hibastr receives
                // the provider's error text when the call returns false.
                if (dbclient.BerezMuv(BerezRecord.Record, BerezRecord.UjBerez ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibastr))
                {
                    // The edit is committed only after the provider accepts it; on failure the
                    // dialog stays open with the edit still pending.
                    BerezRecord.EndEdit();
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            BerezRecord.CancelEdit();
            DialogResult = false;
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Added increases the count and every other action decreases it, e.g. two errors with
            // one then fixed leaves 1, so Tarolhat is false.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Alt on its own matches; while Alt is held, WPF reports the letter in SystemKey,
            // not Key.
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
            // Lets the window be dragged by pressing the left button on any area that does not
            // handle the press itself.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        #endregion
    }
}
