using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// IdoadatNapControl
    /// </summary>
    public partial class IdoadatNapControl : UserControl, INotifyPropertyChanged
    {
        private EditableIdoadatRecord m_NapRecord;
        private berdataprovider dbclient;

        public event PropertyChangedEventHandler PropertyChanged;

        public IdoadatNapControl(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
        }

        public EditableIdoadatRecord NapRecord
        {
            get { return m_NapRecord; }
            set
            {
                if ((object)m_NapRecord == (object)value) return;
                m_NapRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NapRecord"));
            }
        }

        public bool RogzitEUOrat
        {
            get { return prgvar.CegAltPar.RogzitEUOrat == 1; }
        }

        private void EUOraButton_Click(object sender, RoutedEventArgs e)
        {
            EUOraBekerPopup popup = new EUOraBekerPopup(dbclient, m_NapRecord.Record.dolg_alk_id, m_NapRecord.Datum, false);
            popup.WindowTitle = "Külföldi minimál béres órák rögzítése ";
            popup.Owner = Window.GetWindow(this);
            popup.ShowDialog();
        }
    }
}
