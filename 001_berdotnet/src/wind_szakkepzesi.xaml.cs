/*
 * User control with one button that opens the vocational training contract dialog, but only when
 * that dialog has rows to show.
 */
using System.Windows;
using System.Windows.Controls;


namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_szakkepzesi.xaml
    /// </summary>
    public partial class wind_szakkepzesi : UserControl
    {
        private berdataprovider dbclient = null;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        public wind_szakkepzesi(berdataprovider DBClient)
        {
            InitializeComponent();
            dbclient = DBClient;
        }

        private void Szakk_Click(object sender, RoutedEventArgs e)
        {
            TanuloAllitPopup wnd = new TanuloAllitPopup(dbclient);
            wnd.Owner = System.Windows.Application.Current.MainWindow;
            wnd.WindowTitle = "Szakképzési munkaszerződés típusának beállítása";
            // Data is loaded before ShowDialog so the empty case can be caught; with no matching
            // employees a message is shown and the window is dropped without being displayed.
            wnd.LoadDataToGrid(null);
            if (wnd.Szakkepzesik.Count == 0)
            {
                MessageBox.Show("Nincs egyetlen dolgozó sem akinek az alkalmazás minősége 120- szakképzési munkaszerződéssel foglalkoztatott!");
                return;
            }

            wnd.ShowDialog();
        }
    }
}
