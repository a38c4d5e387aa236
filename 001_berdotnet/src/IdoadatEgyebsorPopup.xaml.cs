/*
 * A dialog window for editing one line of text, Egyebsor, under a settable WindowTitle. Both are
 * bound through DataContext = this and raise PropertyChanged. TarolButton sets DialogResult to
 * true and MegsemButton to false; when the window was opened with ShowDialog this closes it and
 * becomes that call's return value. Alt+T and Alt+S press the same two buttons from the keyboard,
 * and the window can be dragged by its body.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for IdoadatEgyebsorPopup.xaml
    /// </summary>
    public partial class IdoadatEgyebsorPopup : Window, System.ComponentModel.INotifyPropertyChanged
    {
        public IdoadatEgyebsorPopup()
        {
            InitializeComponent();
            DataContext = this;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                // Unlike Egyebsor, this raises PropertyChanged even when the title is unchanged.
                m_WindowTitle = value;

                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private string m_Egyebsor = string.Empty;
        public string Egyebsor
        {
            get { return m_Egyebsor; }
            set
            {
                if (m_Egyebsor == value) return;

                m_Egyebsor = value;

                if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Egyebsor"));
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Equality means Alt alone; Ctrl+Alt or Alt+Shift combinations do not match.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held, WPF reports e.Key as Key.System and puts the actual key in
                // SystemKey.
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising Button.ClickEvent runs the same Click handler as a mouse click.
                        TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                    default:
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove needs the left button held, which is why it runs from MouseLeftButtonDown;
            // clicks that a child control marks as handled do not reach this handler.
            MouseLeftButtonDown += delegate (object a, MouseButtonEventArgs b)
            {
                DragMove();
            };
        }
    }
}
