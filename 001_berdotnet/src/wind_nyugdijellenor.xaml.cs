/*
 * A WPF user control whose NyugTeszt_Click handler opens the NyugdijIdoszakEllenoriz dialog,
 * handing it the berdataprovider given to the constructor.
 */
using System.ComponentModel;
using System.Windows;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_nyugdijellenor.xaml
    /// </summary>
    public partial class wind_nyugdijellenor : System.Windows.Controls.UserControl
    {
        private berdataprovider dbclient = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_nyugdijellenor(berdataprovider DBClient)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;
        }

        private void NyugTeszt_Click(object sender, RoutedEventArgs e)
        {
            var ElLeker = new berdotnet.NyugdijIdoszakEllenoriz(dbclient);
            // Making the main window the owner keeps the dialog in front of that window.
            ElLeker.Owner = System.Windows.Application.Current.MainWindow;
            ElLeker.WindowTitle = "Nyugdíjas adatok ellenőrzése";

            // ShowDialog blocks this handler until the dialog closes.
            ElLeker.ShowDialog();
        }
    }
}
