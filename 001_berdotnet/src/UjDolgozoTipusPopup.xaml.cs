/*
 * A WPF dialog window that binds its own XAML to itself to show an editable record and a window
 * title. Two buttons end the dialog by setting DialogResult to true or false. Alt+T and Alt+S fire
 * those buttons through their Click events when they are enabled. Pressing the left mouse button
 * on the window drags it.
 */
using System.ComponentModel;
using System.Data.Entity.Validation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
    public partial class UjDolgozoTipusPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
		private EditableDolgozoRecord m_DolgozoRecord;
		
        public UjDolgozoTipusPopup(EditableDolgozoRecord dolgozorecord)
        {
            this.InitializeComponent();
            // The window is its own binding source, so XAML bindings resolve against WindowTitle
            // and DolgozoRecord.
            this.DataContext = this;
            DolgozoRecord = dolgozorecord;
        }
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                // Bound controls only refresh when this event is raised. The null check skips
                // raising it when nothing is subscribed.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }
        public EditableDolgozoRecord DolgozoRecord
        {
            get { return m_DolgozoRecord; }
            set
            {
                m_DolgozoRecord = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecord"));
            }
        }
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult ends a ShowDialog call, and the caller reads true to mean the
            // record should be stored.
            this.DialogResult = true;
        }
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the key as Key.System, so the letter is read from
            // SystemKey instead of Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled == true)
                        {
                            // Raising Click runs the same handler as a mouse click. The IsEnabled
                            // check keeps a disabled button from acting.
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled == true)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                }
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler is attached once the window is loaded. DragMove works only while the
            // left button is down, which this event guarantees.
            MouseLeftButtonDown += delegate { DragMove(); };
        }
    }
}
