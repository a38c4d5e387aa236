/*
 * Edits one EditableCsoportRecord in place. The constructor opens an edit with BeginEdit, and
 * TarolButton_Click saves through CsoportMuv and commits with EndEdit. Megsem, or closing without
 * any DialogResult, rolls the edit back with CancelEdit. Counted validation errors drive Tarolhat,
 * which gates the Alt+T save shortcut.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Linq.Expressions;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for csoportpopup.xaml
    /// </summary>
    public partial class CsoportPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private berdataprovider dbclient = null;
        private EditableCsoportRecord m_CsoportRecord;
        /// <summary>
        /// Count of active validation errors; Tarolhat is true only at zero.
        /// </summary>
        private int m_ErrorCount = 0;

        public CsoportPopup(berdataprovider DBClient, EditableCsoportRecord csoprec)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            CsoportRecord = csoprec;
            CsoportRecord.BeginEdit();
            // DialogResult stays null only when the window closes some other way than the two
            // buttons, so the edit is cancelled exactly then.
            this.Closing += (s, e) => { if (this.DialogResult == null) CsoportRecord.CancelEdit(); };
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


        public bool Tarolhat
        {
            get { return (m_ErrorCount == 0);  }
        }


        public EditableCsoportRecord CsoportRecord
        {
            get { return m_CsoportRecord; }
            set
            {
                m_CsoportRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CsoportRecord"));
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the pressed key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T: if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                  
                }
            }
        }

        /// <summary>
        /// Each Added action increments the count and every other action decrements it; Tarolhat is
        /// re-announced every time.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (CsoportRecord.IsValid())
            {
                string errormess = string.Empty;
                // UjCsoport picks Rogzites for a new record and Modositas for an existing one.
                if (dbclient.CsoportMuv(CsoportRecord.Record, (CsoportRecord.UjCsoport ? (short)MuvType.Rogzites :(short)MuvType.Modositas), ref errormess))
                {
                    CsoportRecord.EndEdit();
                    // Setting DialogResult closes the window, and because it is no longer null,
                    // Closing does not cancel the committed edit.
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + errormess, "Hiba",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                 }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // CancelEdit runs here before DialogResult becomes false, so Closing does not run it
            // again.
            CsoportRecord.CancelEdit();
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
