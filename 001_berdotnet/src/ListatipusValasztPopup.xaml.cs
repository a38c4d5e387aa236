/*
 * Lists every Doktip record the data provider returns, each wrapped in an EditableDoktipRecord,
 * and keeps the chosen id in DoktipAzon. The window is its own DataContext, so XAML bindings
 * resolve against these properties. The two button handlers end the dialog through DialogResult.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
namespace berdotnet
{
    public partial class ListatipusValasztPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        private int m_DoktipAzon;
        private List<EditableDoktipRecord> m_ListaTipusok = new List<EditableDoktipRecord>();
        private berdataprovider dbclient = null;
        public  event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The list is filled before DataContext is set, so bindings see the complete list on their
        /// first evaluation. ListaTipusok has no change notification, so later additions would not
        /// reach the UI.
        /// </summary>
        public ListatipusValasztPopup(berdataprovider DBClient, int doktipazon)
        {
            InitializeComponent();
            dbclient = DBClient;
            List<Doktip> LehetTipusok = dbclient.GetAllDoktip();
            foreach (Doktip act in LehetTipusok)
            {
                m_ListaTipusok.Add(new EditableDoktipRecord(dbclient, act));
            }
            // The passed-in id is the starting selection. It is stored in the field directly,
            // since no binding exists yet to notify.
            m_DoktipAzon = doktipazon;
            this.DataContext = this;
        }
        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
                }
            }
        }
        public List<EditableDoktipRecord> ListaTipusok
        {
            get { return m_ListaTipusok; }
        }
        public int DoktipAzon
        {
            get { return m_DoktipAzon; }
            set
            {
                m_DoktipAzon = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DoktipAzon"));
                }
            }
        }
        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog and becomes its return
        /// value.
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
            // While Alt is held, WPF reports the key as Key.System and puts the real key in
            // SystemKey. The equality check means Alt alone, so Ctrl+Alt+T is ignored.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Raising ClickEvent runs the same handler as a mouse click.
                        TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                }
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DragMove needs the left button held down, which this event guarantees; it lets the
            // user drag the window from any point not handled by a child control.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
    }
}
