/*
 * A WPF window, bound to itself as DataContext, that lists the records wrapped from one
 * DolgAlkSzabadsag value for a given year. The constructor wraps that value in an observable
 * collection and exposes it through its default collection view. The property setters raise
 * PropertyChanged so that the XAML bindings refresh. On BezarButton each row whose Aranyos value
 * differs from Rogzitett is sent to the berdataprovider. The window then reports either the
 * collected errors or success, and closes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;

namespace berdotnet
{
    public partial class SzabadsagMutatPopup : Window, INotifyPropertyChanged
    {
        private string m_WindowTitle = "";
        public event PropertyChangedEventHandler PropertyChanged;

        berdataprovider dbclient = null;

        private ObservableCollection<MarkableDolgSzabadsagRecord> m_DolgSzabadsagok;
        private ICollectionView m_DolgSzabView = null;

        private int m_Ev;

        private string m_Szoveg = string.Empty;
        private bool m_KellMegsem = false;

        public SzabadsagMutatPopup(berdataprovider DBClient, short Ev, DolgAlkSzabadsag szabok)
        {
            InitializeComponent();
            // Binding to itself lets the XAML bind directly to Szoveg, KellMegsem, WindowTitle and
            // DolgSzabRecords.
            DataContext = this;

            dbclient = DBClient;

            m_Ev = Ev;

            m_DolgSzabadsagok = new ObservableCollection<MarkableDolgSzabadsagRecord>();
            // The collection always holds exactly this one record, though the save loop iterates
            // the view generically.
            m_DolgSzabadsagok.Add(new MarkableDolgSzabadsagRecord(szabok));

            // Assigning through the property raises PropertyChanged, so a grid bound to
            // DolgSzabRecords picks up the new view.
            DolgSzabRecords = CollectionViewSource.GetDefaultView(m_DolgSzabadsagok);
            DolgSzabRecords.Refresh();
        }

        public string Szoveg
        {
            get { return m_Szoveg; }
            set
            {
                m_Szoveg = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Szoveg"));
            }
        }
       
        public bool KellMegsem
        {
            get { return m_KellMegsem; }
            set
            {
                m_KellMegsem = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KellMegsem"));
            }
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

        public System.ComponentModel.ICollectionView DolgSzabRecords
        {
            get { return m_DolgSzabView; }
            set
            {
                m_DolgSzabView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgSzabRecords"));
                }
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> errsor = new List<string>();

            foreach(MarkableDolgSzabadsagRecord curRec in DolgSzabRecords)
            {
                foreach(SzabadsagSeged curRow in curRec.Szabadsagok)
                {
                    // Unchanged rows cause no database calls; e.g. Rogzitett 20 and Aranyos 22
                    // writes szab_nap 22, while 20 and 20 is skipped.
                    if (curRow.Rogzitett != curRow.Aranyos)
                    {
                        Szab sz = new Szab();
                        sz.dolg_alk_id = curRec.DolgAlkId;
                        sz.ev = (short)m_Ev;
                        sz.szabtip_azon = curRow.SzabtipKod;
                        sz.szab_nap = (short)curRow.Aranyos;

                        // The existence check selects the code passed to SzabMuv: 1 when the
                        // record exists, 0 when it does not.
                        bool bIsWrite = dbclient.DolgSzabExists(curRec.DolgAlkId, (short)m_Ev, curRow.SzabtipKod);

                        string err = string.Empty;

                        // A failed write does not stop the loop, so every changed row is attempted
                        // and each error message is collected.
                        if (!dbclient.SzabMuv(sz, (bIsWrite ? (short)1 : (short)0), ref err))
                        {
                            errsor.Add(err);
                        }
                    }
                }
            }

            if (errsor.Count > 0)
            {
                HibauzWindow hibablak = new HibauzWindow();
                hibablak.WindowTitle = "Szabadság tárolás hibák";
                // The error window takes this window's owner and is shown modelessly, because this
                // window closes immediately afterwards.
                hibablak.Owner = this.Owner;
                hibablak.Hibauzenetek = errsor;
                hibablak.Show();
            }
            else
            {
                MessageBox.Show("A szabadság adatok tárolása sikeresen megtörtént.", "Információ",
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }

            // Reached in both outcomes, so the window closes whether or not the writes failed.
            this.Close();
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without calling the provider, so row edits are never written.
            this.Close();
        }
    }
}
