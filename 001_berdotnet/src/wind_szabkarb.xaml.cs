/*
 * User control that opens the leave maintenance dialog for the period in Ev, passing the flag held
 * in ElozoAthozottKell. Ev starts as the current period id from prgvar, each set of either
 * property raises PropertyChanged, and the dialog receives the values in effect when the button is
 * clicked.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_szabkarb.xaml
    /// </summary>
    public partial class wind_szabkarb : UserControl
    {

        private berdataprovider dbclient = null;
        private short m_Ev;
        public short Ev
        {
            get { return m_Ev; }
            set
            {
                m_Ev = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
                }
            }
        }
        public List<idoszakwidthparams> Idoszakok { get { return prgvar.idoszakok; } }

        private bool m_ElozoAthozottKell = false;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses itself as the data context and starts Ev at the current period id without raising a
        /// notification.
        /// </summary>
        public wind_szabkarb(berdataprovider DBClient)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Ev = prgvar.Aktidoszak_id;
        }

        /// <summary>
        /// Ev and the flag are value types copied into the dialog, so changing them while the modal
        /// dialog is open does not reach it; the application's main window owns the dialog.
        /// </summary>
        private void SzabTeszt_Click(object sender, RoutedEventArgs e)
        {
            SzabadsagKarbantart wnd = new SzabadsagKarbantart(dbclient, m_Ev, m_ElozoAthozottKell);
            wnd.Owner = System.Windows.Application.Current.MainWindow;
            wnd.WindowTitle = "Szabadság adatok ellenőrzése, arányosítása";
            wnd.ShowDialog();
        }

        public bool ElozoAthozottKell
        {
            get { return m_ElozoAthozottKell; }
            set
            {
                m_ElozoAthozottKell = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ElozoAthozottKell"));
                }
            }
        }
    }
}
