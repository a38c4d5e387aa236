/*
 * Shows a modal WPF dialog for editing one EditableEfoglalkRecord, with the window bound to itself
 * so the XAML reaches the record and the flags through its properties. The caller builds it with a
 * data provider and the record, may set WindowTitle and EgyKijelolt, and reads the user's choice
 * from the DialogResult that the two buttons or their Alt shortcuts set. Validation_Error counts
 * binding validation errors, and Tarolhat reports whether none are outstanding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using System.ComponentModel;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for PopupEfoglBeker.xaml
    /// </summary>
    public partial class PopupEfoglBeker : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableEfoglalkRecord m_EfoglRecord;
        /// <summary>
        /// Number of binding validation errors currently on the window; Tarolhat is derived from
        /// it.
        /// </summary>
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private bool m_EgyKijelolt = false;

        /// <summary>
        /// The window is its own DataContext, so XAML paths such as EfoglRecord.Netto resolve against
        /// this class. The record is assigned after that, and its setter notifies the
        /// already-attached bindings.
        /// </summary>
        public PopupEfoglBeker(berdataprovider DBClient, EditableEfoglalkRecord efoglrec)
        {
            InitializeComponent();
            DataContext = this;

            dbclient = DBClient;

            EfoglRecord = efoglrec;
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                // The event name must match the property name exactly, or bound controls keep
                // showing the old value.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public bool EgyKijelolt
        {
            get { return m_EgyKijelolt; }
            set
            {
                m_EgyKijelolt = value;
                // The shown code only stores this flag and reports changes; any effect comes from
                // the bindings that read it.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("EgyKijelolt"));
            }
        }

        public EditableEfoglalkRecord EfoglRecord
        {
            get { return m_EfoglRecord; }
            set
            {
                m_EfoglRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("EfoglRecord"));
            }
        }

        /// <summary>
        /// On a window opened with ShowDialog, setting DialogResult closes it and makes ShowDialog
        /// return this value; nothing is stored here.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the letter in SystemKey and sets Key to Key.System,
            // so the switch reads SystemKey. The equality test means Ctrl+Alt or Shift+Alt
            // combinations are ignored.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                switch (e.SystemKey)
                {
                    case Key.T:
                        // The shortcut follows the button's enabled state, so whatever disables
                        // the button also blocks Alt+T. Raising ClickEvent runs TarolButton_Click
                        // just as a mouse click would.
                        if (TarolButton.IsEnabled)
                        {
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    default:
                        break;
                }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove lets the window be dragged by pressing the left button on any part of it
            // that does not handle that event itself.
            this.MouseLeftButtonDown += (object a, MouseButtonEventArgs b) => { this.DragMove(); };
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added raises the count by one and each removal lowers it. For example, two
            // failing fields give 2, and Tarolhat stays false until both are corrected.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat is computed and has no setter, so this notification is the only way
            // bindings learn to reread it.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
