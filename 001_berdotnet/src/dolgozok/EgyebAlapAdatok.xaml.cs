/*
 * Lets the user edit a worker record, save it to the data provider, or cancel the edit. Validation
 * errors from the bound controls are counted, and the count gates the Tarolhat property, which
 * enables saving. The record is stored through dbclient.DolgozoMuv, either as a new record or as a
 * change to an existing one. The Alt+T and Alt+S keys drive the same paths as the two buttons.
 * IsVezeteknevFocused is a bindable flag that the Loaded handler sets to move focus into the form
 * when the record is in edit mode.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet.dolgozok
{
    public partial class EgyebAlapAdatok : UserControl, INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private EditableDolgozoRecord m_DolgozoRecord;
        /// <summary>
        /// Net number of validation errors currently shown by bound controls; Validation_Error
        /// raises and lowers it, and Tarolhat is true only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private bool m_IsVezeteknevFocused = false;
        private bool disposed = false;

        public EgyebAlapAdatok(berdataprovider DBClient, EditableDolgozoRecord dolgrec)
        {
            InitializeComponent();

            // The control is its own binding source, so the XAML binds to DolgozoRecord, Tarolhat
            // and IsVezeteknevFocused on this instance.
            DataContext = this;

            dbclient = DBClient;

            DolgozoRecord = dolgrec;
            if (DolgozoRecord.InEditMode)
            {
                DolgozoRecord.BeginEdit();
            }

            Loaded += EgyebAlapAdatok_Loaded;
        }

        private void EgyebAlapAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching on first run makes the focus setup happen once, even if the control is
            // unloaded and loaded again.
            Loaded -= EgyebAlapAdatok_Loaded;

            if (DolgozoRecord.InEditMode)
                IsVezeteknevFocused = true;
            else
                IsVezeteknevFocused = false;
        }

        public EditableDolgozoRecord DolgozoRecord
        {
            get { return m_DolgozoRecord; }
            set
            {
                m_DolgozoRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DolgozoRecord"));
            }
        }

        /// <summary>
        /// True only when a record is present, no validation errors are pending and the record is
        /// in edit mode; for example, two invalid fields give a count of 2 and false.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                if (m_DolgozoRecord != null)
                    return ((m_ErrorCount == 0) && (m_DolgozoRecord.InEditMode));
                else
                    return false;
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each error that is added and later removed moves the count up by one and back down,
            // so fixing both of two bad fields returns it to 0.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat is computed rather than stored, so its binding has to be told to re-read it
            // after every change in the count.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hibazenet = string.Empty;
            // DolgTipus is set to 1 on every save, before the record is sent.
            m_DolgozoRecord.DolgTipus = 1;
            // A new record (UjDolgozo) is sent as Tarolas and an existing one as Modositas, with
            // the operation passed as a short; on failure the provider's error text comes back
            // through hibazenet.
            if (dbclient.DolgozoMuv(m_DolgozoRecord.Record, m_DolgozoRecord.UjDolgozo ? Convert.ToInt16(DolgozoMuvelet.Tarolas) : Convert.ToInt16(DolgozoMuvelet.Modositas), ref hibazenet))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                // EndEdit runs only after a successful save; on failure the edit is not ended.
                m_DolgozoRecord.EndEdit();

            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibazenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_DolgozoRecord.CancelEdit();
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the letter in SystemKey rather than Key; the exact
            // comparison means Ctrl+Alt or Shift+Alt combinations do not match.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T is ignored while saving is not allowed, matching the state of the
                        // save button.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        public bool IsVezeteknevFocused
        {
            get
            {
                return m_IsVezeteknevFocused;
            }

            set
            {
                // When the new value equals the current one, false is published first, so a bound
                // focus behaviour always sees a change and can move focus again.
                if (m_IsVezeteknevFocused == value)
                {
                    m_IsVezeteknevFocused = false;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsVezeteknevFocused"));
                }

                m_IsVezeteknevFocused = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsVezeteknevFocused"));
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
            }

            // Clearing the event drops all binding subscribers so they no longer hold references
            // to this control.
            PropertyChanged = null;
            m_DolgozoRecord = null;


            this.PreviewKeyDown -= UserControl_PreviewKeyDown;


            disposed = true;
        }
    }
}
