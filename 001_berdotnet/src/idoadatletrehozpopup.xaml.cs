using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// IdoAdatLetrehozPopup
    /// </summary>
    public partial class IdoAdatLetrehozPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        private short m_LetrehozFajta = 0;

        public IdoAdatLetrehozPopup()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public short LetrehozFajta
        {
            get { return m_LetrehozFajta; }
            set
            {
                if (m_LetrehozFajta == value) return;
                m_LetrehozFajta = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LetrehozFajta"));
            }
        }

        public static ObservableCollection<KodTablaClass> IdoadatLetrehozFajtak
        {
            get { return prgvar.IdoadatLetrehozFajtak; }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (object s, MouseButtonEventArgs args) => DragMove();
        }
    }
}
