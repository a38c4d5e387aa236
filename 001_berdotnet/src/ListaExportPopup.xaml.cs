/*
 * Shows a confirm-or-cancel dialog where the user picks one of two export kinds. Felh and Belso
 * are two boolean views of the single field m_ExportFajta, so setting one changes the other. Each
 * change notifies both properties, which keeps bindings in step. The window is its own
 * DataContext, and the OK and Cancel handlers report the choice through DialogResult.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for ListaExportPopup.xaml
    /// </summary>
    public partial class ListaExportPopup : Window, INotifyPropertyChanged
    {
        string m_WindowTitle = "";
        /// <summary>
        /// Holds 0 when Felh is selected and 1 when Belso is selected; the default is 0.
        /// </summary>
        short m_ExportFajta;
        public ListaExportPopup()
        {
            InitializeComponent();
            this.DataContext = this;

            // Felh starts selected. The field is already 0, so the setter returns early and raises
            // no event.
            Felh = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string WindowTitle {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }
        public bool Felh {
            get
            {
                return (m_ExportFajta == 0);
            }
            set
            {
                // A value the property already reports is ignored, so no redundant notification is
                // sent. For example, setting Felh to false while the field is 1 does nothing.
                if ((value == true) && (m_ExportFajta == 0)) return;
                if ((value == false) && (m_ExportFajta == 1)) return;
                m_ExportFajta = value ? (short)0 : (short)1;
                // Both names are raised because one field backs both properties.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Felh"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Belso"));
                }
            }
        }
        public bool Belso
        {
            get
            {
                return (m_ExportFajta == 1);
            }
            set
            {
                if ((value == true) && (m_ExportFajta == 1)) return;
                if ((value == false) && (m_ExportFajta == 0)) return;
                m_ExportFajta = value ? (short)1 : (short)0;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Felh"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Belso"));
                }
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the pressed key in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    // Alt+R clicks the OK button through its routed Click event, which runs
                    // RendbenButton_Click.
                    case Key.R: RendbenButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, RendbenButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += ((a,b) => DragMove()); // ablak mozgatás
        }

        private void RendbenButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and makes ShowDialog
            // return this value.
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
