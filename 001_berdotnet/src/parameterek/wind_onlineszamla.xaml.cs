using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet.parameterek
{
    /// <summary>
    /// Online számla (treeparam T00434): the company's login data of the tax authority's online
    /// invoice service (technical user, password, signing and exchange key), kept in the company's
    /// general parameters (Bceg.cegaltpar) as wind_KATA and wind_atalany read them.
    /// </summary>
    public partial class wind_onlineszamla : UserControl, INotifyPropertyChanged
    {
        private EditableBcegRecord m_BcegRecord;
        private berdataprovider dbclient = null;
        /// <summary>Passed to BcegMuv on storing: 0 when the company has no row yet, 1 when one was loaded.</summary>
        private short m_ujadat = 0;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_onlineszamla(berdataprovider DBClient)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;

            Bceg egrec = dbclient.GetBcegAdat();
            if (egrec == null)
            {
                m_BcegRecord = new EditableBcegRecord(dbclient);
                m_ujadat = 0;
            }
            else
            {
                m_BcegRecord = new EditableBcegRecord(dbclient, egrec);
                m_ujadat = 1;
            }
        }

        public EditableBcegRecord BcegRecord
        {
            get { return m_BcegRecord; }
            set
            {
                m_BcegRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("BcegRecord"));
            }
        }

        /// <summary>Storing is allowed in edit mode only.</summary>
        public bool Tarolhat
        {
            get { return m_BcegRecord.InEditMode; }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.T)
            {
                if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
            }
        }

        /// <summary>The login data go into the record as the company's general parameters (XML) before it is stored.</summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string hibauzenet = string.Empty;
            m_BcegRecord.Record.cegaltpar = dbclient.CegAltParameterXmlbe(m_BcegRecord.CegAltpar);
            if (dbclient.BcegMuv(m_BcegRecord.Record, m_ujadat, ref hibauzenet))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_BcegRecord.EndEdit();
                BcegRecord.InEditMode = false;
                m_ujadat = 1;
                // The rest of the program reads the company's parameters from prgvar.CegAltPar.
                dbclient.BCegAltparKiolvas();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_BcegRecord.CancelEdit();
            BcegRecord.InEditMode = false;
            // CancelEdit swaps the parameters back without announcing the Nav* fields, so the
            // record is announced again for the boxes to show the restored values.
            BcegRecord = m_BcegRecord;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            BcegRecord.InEditMode = true;
            BcegRecord.BeginEdit();
            tbNavUserNev.Focus();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }
    }
}
