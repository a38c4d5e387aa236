/*
 * A modal dialog that binds its own WindowTitle and OnellMegj properties and reports which button
 * closed it through DialogResult. Alt+T and Alt+S act as the two buttons, and the window can be
 * dragged with the left mouse button.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;


namespace berdotnet
{
    public partial class KorrekcioIndoklasPopup : Window, INotifyPropertyChanged
    {
        #region Events

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion // Events



        #region Constructors

        private string m_WindowTitle = "";
        private string m_OnellMegj = string.Empty;


        public KorrekcioIndoklasPopup()
        {
            this.InitializeComponent();
            // The window is its own DataContext, so XAML bindings resolve against WindowTitle and
            // OnellMegj on this instance.
            this.DataContext = this;

        }

        #endregion // Constructors



        #region Public Properties

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                // Unlike OnellMegj, this setter raises PropertyChanged on every assignment, even
                // when the value is unchanged.
                m_WindowTitle = value;

                if (PropertyChanged != null){
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
                }
            }
        }

        public string OnellMegj
        {
            get
            {
                return m_OnellMegj;
            }
            set
            {
                // Assigning an equal string returns early, so no PropertyChanged event is raised.
                if (m_OnellMegj == value) return;

                m_OnellMegj = value;

                if (PropertyChanged != null){
                    PropertyChanged(this, new PropertyChangedEventArgs("OnellMegj"));
                }

            }
        }

        #endregion // Public Properties


        #region Eventhandlers

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, and ShowDialog then
            // returns this value.
            this.DialogResult = true;
        } // TarolButton_Click


        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        } // MegsemButton_Click

        void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Alt alone, so Alt+Shift+T is ignored. While Alt is held, WPF
            // reports the letter in SystemKey rather than in Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising ClickEvent on the button runs the same handler as a mouse click.
                        this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
                        break;
                    case Key.S:
                        this.MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.MegsemButton));
                        break;
                }
            }
        } //Window_PreviewKeyDown

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove moves the window while the button stays pressed, from any point whose own
            // handlers leave the press unhandled.
            this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
        }

        #endregion //Eventhandlers

    } //class KorrekcioIndoklasPopup
} //namespace berdotnet
