/*
 * Runs a modal dialog that edits one EditableDolgozoNyugdijidoszakRecord and saves it through the
 * berdataprovider in two steps. It first stores the period record as new or modified, then stores
 * NyugTorzsSzam for the record's dolg_kod. The edit begun in the constructor is committed only
 * after both calls succeed, and the dialog then closes with a true result. The cancel button, or
 * closing the window any other way, cancels the edit. Binding validation errors are counted into
 * Tarolhat, which gates the Alt+T save shortcut, while Alt+S cancels.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
    public partial class DolgNyugPopup : Window, INotifyPropertyChanged
    {
        #region PROPERTIES DEFITIONS
        private string m_WindowTitle = "";
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set 
            { 
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }
        /// <summary>
        /// Number of binding validation errors currently shown; Tarolhat is true only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        public bool Tarolhat
        {
            get { return (m_ErrorCount == 0); }
        }
        public event PropertyChangedEventHandler PropertyChanged = null;

        private EditableDolgozoNyugdijidoszakRecord m_DolgnyugRecord; 
        public EditableDolgozoNyugdijidoszakRecord DolgnyugRecord
        {
            get { return m_DolgnyugRecord; }
            set 
            { 
                m_DolgnyugRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgnyugRecord"));
            }
        }

        #endregion

        berdataprovider dbclient = null;

        /// <summary>
        /// The window serves as its own DataContext, so bindings reach WindowTitle, DolgnyugRecord
        /// and Tarolhat. BeginEdit is matched by exactly one EndEdit or CancelEdit on each exit
        /// path.
        /// </summary>
        public DolgNyugPopup(berdataprovider DBClient, EditableDolgozoNyugdijidoszakRecord dolgnyugrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            DolgnyugRecord = dolgnyugrec;
            DolgnyugRecord.BeginEdit();
            // Closing with DialogResult still null means neither button handled the close, so the
            // edit is cancelled.
            this.Closing += (s, e) => { if (this.DialogResult == null) DolgnyugRecord.CancelEdit(); };
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added error increments and each removal decrements the count. For example, one
            // added and then removed returns it to 0. Tarolhat is computed, so its change is
            // raised here.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (DolgnyugRecord.IsValid())
            {
                string hibauzi = string.Empty;
                // The period record goes first, as Rogzites when new and as Modositas otherwise.
                // The NyugTorzsSzam step runs only if this call returns true.
                if (dbclient.DolgNyugMuv(DolgnyugRecord.Record, DolgnyugRecord.UjDolgnyug ? (short) MuvType.Rogzites : (short) MuvType.Modositas ,ref hibauzi))
                {
                    // hibauzi is shared by both calls, so the message shown reports whichever step
                    // failed. Until this second call succeeds, the edit stays pending and the
                    // dialog stays open.
                    if (dbclient.NyugTorzsSzamTarol(DolgnyugRecord.Record.dolg_kod, DolgnyugRecord.NyugTorzsSzam, ref hibauzi))
                    {
                        DolgnyugRecord.EndEdit();
                        // Closes the dialog. Because DialogResult is now set, the Closing handler
                        // does not undo the committed edit.
                        DialogResult = true;
                    }
                    else
                    {
                        MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzi, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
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
            DolgnyugRecord.CancelEdit();
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt pressed the actual key is in SystemKey. Alt+T saves only when no validation
            // errors remain, and Alt+S always cancels.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The left mouse button pressed anywhere on the window drags it.
            MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
    }
}
