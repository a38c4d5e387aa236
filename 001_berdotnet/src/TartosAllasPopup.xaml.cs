/*
 * Dialog window that collects one new EditableTartosallasRecord, built here with the data provider
 * and readable afterwards through the public TartosallasRecord property. Nothing is stored from
 * this window. TarolButton only sets DialogResult to true and MegsemButton only sets it to false,
 * and either one closes the dialog. Validation_Error counts binding errors for Tarolhat, and Alt+T
 * and Alt+S raise the button clicks from the keyboard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Data.SqlClient;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for TartosAllasPopup.xaml
    /// </summary>
    public partial class TartosAllasPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private EditableTartosallasRecord m_TartosallasRecord;
        private string m_WindowTitle = "";
        private int m_ErrorCount = 0;
        berdataprovider dbclient = null;

        public TartosAllasPopup(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            // The record is created here instead of being passed in. InEditMode is set directly
            // rather than through BeginEdit, so no EndEdit or CancelEdit follows on either path.
            m_TartosallasRecord = new EditableTartosallasRecord(dbclient);
            TartosallasRecord.InEditMode = true;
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

        public EditableTartosallasRecord TartosallasRecord
        {
            get { return m_TartosallasRecord; }
            set
            {
                m_TartosallasRecord = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("TartosallasRecord"));
            }

        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
                // No validation or storage happens here; the entered values remain in
                // TartosallasRecord after the dialog closes.
                this.DialogResult = true;

        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt combinations are read from SystemKey because WPF reports Key.System in Key; only
            // a bare Alt modifier matches.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        }
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove is valid here because the left button is down while this event is handled.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // For example, one error added and then removed moves the count 0, 1, 0, and Tarolhat
            // is true again at the end.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public bool Tarolhat
        {
            get
            {
                return (m_ErrorCount == 0);
            }
        }
    }
}
