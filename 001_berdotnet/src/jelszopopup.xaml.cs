/*
 * Shows a password prompt whose title callers set through WindowTitle and whose typed password
 * they read back through Jelszo. The window is its own DataContext, so XAML bindings to
 * WindowTitle refresh when the setter raises PropertyChanged. The password is copied out of the
 * PasswordBox only when the store button fires, by click or by Alt+T, so cancelling leaves Jelszo
 * empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for JelszoPopup.xaml
    /// </summary>
    public partial class JelszoPopup : Window, INotifyPropertyChanged
    {
        string m_WindowTitle = "";
        string m_Jelszo = string.Empty;

        public JelszoPopup()
        {
            InitializeComponent();
            this.DataContext = this;
            textBoxpass.Password = string.Empty;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        
        /// <summary>
        /// Jelszo stays empty unless TarolButton_Click ran, so read it only after the dialog closed
        /// with a true result.
        /// </summary>
        public string Jelszo
        {
            get { return m_Jelszo; }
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

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //Makes the frameless window draggable by grabbing anywhere on the window.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //Detect shortcut and "click" the button by ourselves because button hotkeys don't work well with non-english keyboards.
            if ((e.KeyboardDevice.Modifiers == ModifierKeys.Alt) && (e.SystemKey == Key.T))
            {
                TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));    
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            //Cancel
            this.DialogResult = false;
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            //OK
            this.m_Jelszo = textBoxpass.Password;
            // Setting DialogResult on a window shown as a dialog closes it and makes ShowDialog
            // return this value.
            this.DialogResult = true;
        }
    }
}
