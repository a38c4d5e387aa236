/*
 * A user control that shows and edits the general parameter record. The constructor loads the
 * stored data through dbclient and wraps it in an EditableAltparRecord, or makes an empty one when
 * nothing is stored yet. The Modify button starts editing, Store writes the record, and Cancel
 * abandons the edit. Tarolhat gates storing: it is true only in edit mode with no active
 * validation errors. Every handler that changes either condition raises PropertyChanged for it, so
 * bindings re-read it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet.parameterek
{
    /// <summary>
    /// Interaction logic for wind_altalanosparam.xaml
    /// </summary>
    public partial class wind_altalanosparam : UserControl, INotifyPropertyChanged
    {
        private EditableAltparRecord m_AltparRecord;
        public EditableAltparRecord AltparRecord
        {
            get { return m_AltparRecord; }
            set
            {
                m_AltparRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AltparRecord"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When the same value is assigned again, the setter first drops to false and notifies,
        /// then sets the value and notifies again. A binding therefore sees a fresh false-to-true
        /// change even if the property was already true, so pressing Modify twice still refocuses.
        /// </summary>
        public bool IsSzamfejtIsmFocused
        {
            get
            {
                return m_IsSzamfejtIsmFocused;
            }
            set
            {
                if (m_IsSzamfejtIsmFocused == value)
                {
                    m_IsSzamfejtIsmFocused = false;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSzamfejtIsmFocused"));
                }
                m_IsSzamfejtIsmFocused = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSzamfejtIsmFocused"));
            }
        }

        public bool Tarolhat
        {
            get
            {
                // Relies on m_AltparRecord being non-null, which the constructor always ensures.
                return m_ErrorCount == 0 && m_AltparRecord.InEditMode;
            }
        }


        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;

        private bool m_IsSzamfejtIsmFocused = false;

        public wind_altalanosparam( berdataprovider DBClient )
        {
            InitializeComponent();
            // DataContext is this control, so the XAML binds to AltparRecord, Tarolhat and
            // IsSzamfejtIsmFocused. The constructor assigns the backing field directly, so no
            // AltparRecord change is raised from it.
            DataContext = this;

            dbclient = DBClient;
            Altalano a = dbclient.GetAltalanosAdat();
            if (a == null)
                m_AltparRecord = new EditableAltparRecord(dbclient);
            else
                m_AltparRecord = new EditableAltparRecord(dbclient, a);
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the letter in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        {
                            // Raising Click runs TarolButton_Click through the same routed event a
                            // mouse click uses, but only when Tarolhat allows storing.
                            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                            break;
                        }
                }
            }

        }


        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string rs = string.Empty;

            // The extra parameters are serialised into alt_egyeb before the record is written, so
            // the stored row includes them.
            m_AltparRecord.Record.alt_egyeb = dbclient.AltalanosParameterXmlbe(m_AltparRecord.Egyebpar);

            // The first store inserts the row (no general settings stored yet); later ones update it.
            if (dbclient.AltalanosMuv(this.m_AltparRecord.Record, (short)(dbclient.GetAltalanosAdat() == null ? 0 : 1), ref rs) == true)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                // After a successful store the edit is committed, edit mode is left,
                // dbclient.AltparKiolvas is called, and Tarolhat is re-announced as false. On
                // failure none of this happens, so the user stays in edit mode and can retry.
                m_AltparRecord.EndEdit();

                AltparRecord.InEditMode = false;
                dbclient.AltparKiolvas();

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + rs,
                    "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Abandons the edit begun by BeginEdit in ButtonModosit_Click, then leaves edit mode
            // so Tarolhat turns false.
            m_AltparRecord.CancelEdit();
            AltparRecord.InEditMode = false;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            AltparRecord.InEditMode = true;

            AltparRecord.BeginEdit();
            IsSzamfejtIsmFocused = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Counts the validation errors currently active: Added adds one and Removed takes one
            // away. With two invalid fields the count is 2, and storing stays blocked until both
            // are corrected.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }
    }
}
