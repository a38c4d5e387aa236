/*
 * Shows a modal dialog for editing one EditableT1042Record together with a list of
 * MarkableDolgozoRecord entries, with the window as its own DataContext. The constructor fixes the
 * record and the list; the caller may then set WindowTitle and reads DialogResult once the dialog
 * closes. Validation_Error counts binding validation errors, and Tarolhat is true only at zero.
 * Unlike the other two dialogs, the Alt+T shortcut checks Tarolhat directly rather than the
 * button's enabled state.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using System.ComponentModel;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for PopupEfoglEgyszeru.xaml
    /// </summary>
    public partial class PopupEfoglEgyszeru : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private EditableT1042Record m_EFORecord;
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Holds the same list instance the caller passed, not a copy, so the caller's list and
        /// Dolgozok are one object.
        /// </summary>
        private List<MarkableDolgozoRecord> m_Dolgozok = null;

        public PopupEfoglEgyszeru(berdataprovider DBClient, EditableT1042Record eforec, List<MarkableDolgozoRecord> dolgok)
        {
            InitializeComponent();
            // DataContext is set before the record and list are assigned, so the bindings already
            // exist when the notifications below are raised.
            DataContext = this;

            dbclient = DBClient;

            EFORecord = eforec;

            m_Dolgozok = dolgok;
            // Raised after the field is filled so that bindings on Dolgozok reread the list
            // instead of keeping the null they may have read during setup.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Dolgozok"));
        }

        /// <summary>
        /// Has no setter, so the list must be supplied through the constructor, which raises its
        /// change notification.
        /// </summary>
        public List<MarkableDolgozoRecord> Dolgozok
        {
            get { return m_Dolgozok; }
        }
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public EditableT1042Record EFORecord
        {
            get { return m_EFORecord; }
            set
            {
                m_EFORecord = value;
                // Replacing the record notifies bindings rooted at EFORecord, so every path
                // beneath it is reread against the new object.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("EFORecord"));
            }
        }

        /// <summary>
        /// On a window opened with ShowDialog, setting DialogResult closes it and makes ShowDialog
        /// return this value.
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
            // While Alt is held, WPF reports the letter in SystemKey rather than Key. The
            // exact-equality test means Ctrl+Alt or Shift+Alt combinations do nothing.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Goes through TarolButton_Click, so the caller sees DialogResult true
                        // only when saving is allowed.
                        if (Tarolhat)
                        {
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        // The cancel shortcut still follows the button's enabled state rather than
                        // any validation count.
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
            // DragMove moves the window while the left button stays pressed on any part of it that
            // does not handle the press itself.
            this.MouseLeftButtonDown += (object a, MouseButtonEventArgs b) => { this.DragMove(); };
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Each Added adds one and each removal subtracts one. For example, one error added on
            // each of three fields and then one removed leaves 2, so Tarolhat stays false.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
