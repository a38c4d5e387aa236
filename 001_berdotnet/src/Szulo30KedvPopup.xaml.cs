/*
 * Edits one EditableSzulo30KedvRecord in a modal dialog and stores it through berdataprovider. The
 * constructor opens an edit session with BeginEdit. The session is committed with EndEdit only
 * after a successful database call, and rolled back with CancelEdit on Mégsem or when the window
 * closes without a DialogResult. Binding validation errors are counted in m_ErrorCount, and
 * Tarolhat is true only while that count is zero. Alt+T and Alt+S act as keyboard shortcuts for
 * the two buttons, and the window binds to itself.
 */
using ExcelClassLib;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for Szulo30KedvPopup.xaml
    /// </summary>
    public partial class Szulo30KedvPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the property setters and by Validation_Error so bindings on this window
        /// re-read WindowTitle, SzuloKedvRecord or Tarolhat.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private EditableSzulo30KedvRecord m_SzuloKedvRecord;
        private string m_WindowTitle = "";
        /// <summary>
        /// Number of binding validation errors currently active; Validation_Error raises and lowers
        /// it, and Tarolhat reads it.
        /// </summary>
        private int m_ErrorCount = 0;
        berdataprovider dbclient = null;

        public Szulo30KedvPopup(berdataprovider DBClient, EditableSzulo30KedvRecord szulokedvrec)
        {
            InitializeComponent();
            // DataContext is set before the record, so assigning SzuloKedvRecord below raises
            // PropertyChanged and the bindings pick up the record.
            this.DataContext = this;
            dbclient = DBClient;
            SzuloKedvRecord = szulokedvrec;
            SzuloKedvRecord.BeginEdit();
            // The button handlers set DialogResult, which closes the window with a non-null
            // result. This handler therefore only rolls back when the window is closed some other
            // way, such as the close button or Alt+F4. After Mégsem it does not run CancelEdit a
            // second time.
            this.Closing += (s, e) => { if (this.DialogResult == null) SzuloKedvRecord.CancelEdit(); };
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            { 
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// True while no validation error is pending; the Alt+T shortcut checks it before storing.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0);
            }
        }

        public EditableSzulo30KedvRecord SzuloKedvRecord
        {
            get { return m_SzuloKedvRecord; }
            set
            {
                m_SzuloKedvRecord = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SzuloKedvRecord"));
            }

        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the key as Key.System and puts the real key in
            // SystemKey, so the switch reads SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising ClickEvent directly runs the Click handler without a press on
                        // the button, so Tarolhat is checked here to keep the shortcut from
                        // storing while errors are shown.
                        if ( Tarolhat )
                            TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        break;
                }
            }
        }


        /// <summary>
        /// Each Added increments and each Removed decrements the counter. Two invalid fields give
        /// 2, fixing one leaves 1, and fixing both gives 0 and makes Tarolhat true.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }



        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (SzuloKedvRecord.IsValid())
            {
                string lastErrorText = string.Empty;
                // Records flagged UjSzulo30Kedv are inserted, others modified, with the action
                // passed as Int16. lastErrorText goes by ref so the provider can hand back error
                // text, which is shown if the call returns false.
                if (dbclient.Szulo30KedvMuv(SzuloKedvRecord.Record, SzuloKedvRecord.UjSzulo30Kedv ? (Int16)ERowAction.raInsert : (Int16)ERowAction.raModify, ref lastErrorText))
                {
                    // The edit is committed before DialogResult closes the window. If the call
                    // fails, the window stays open with the edit still in progress, so the user
                    // can correct the data and retry.
                    SzuloKedvRecord.EndEdit();
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + lastErrorText, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Rolled back before closing; the Closing handler then sees a non-null DialogResult
            // and skips its own CancelEdit.
            SzuloKedvRecord.CancelEdit();
                this.DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A left press anywhere on the window that no child handles starts DragMove, so the
            // dialog can be dragged by its body.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
        
    }
}
