/*
 * Header control for one numbered column. NapSorsz drives two derived read-only values: a short
 * name looked up in prgvar.RovidNapnevek and a type code. Selected drives a background code. The
 * setters raise change events for these derived properties too, because they have no backing
 * fields of their own.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for NapFejlecControl.xaml
    /// </summary>
    public partial class NapFejlecControl : UserControl,System.ComponentModel.INotifyPropertyChanged
    {
        private int m_NapSorsz;
        private int m_Oszlop;
        private bool m_Selected = false;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public NapFejlecControl()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        public int NapSorsz
        {
            get
            {
                return m_NapSorsz;
            }
            set
            {
                if (m_NapSorsz != value) { 
                    m_NapSorsz = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("NapSorsz"));
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("HetNap"));
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("NapTipus"));
                    }
                }
            }
        }

        public string HetNap
        {
            get
            {
                // Returns null when no entry's Kod equals NapSorsz.
                return prgvar.RovidNapnevek.Where(f => f.Kod == m_NapSorsz).Select(f=>f.Nev).FirstOrDefault();
            }
        }

        public short NapTipus
        {
            get
            {
                short tipus = 0;
                // Numbers whose remainder by 7 is 6 or 0 give 1: for example 6, 7, 13 and 14 give
                // 1, while 8 gives 0. A negative number gives a negative remainder, so -1 yields
                // 0.
                if (m_NapSorsz % 7 == 6 || m_NapSorsz %7 == 0)
                {
                    tipus = 1;
                }
                return tipus;
            }
        }

        public int Oszlop
        {
            // Raises no change notification, so bindings keep the value they read first even if
            // Oszlop is changed afterwards.
            get { return m_Oszlop; }
            set { m_Oszlop = value; }
        }

        public bool Selected
        {
            get { return m_Selected;  }
            set
            {
                if (m_Selected == value) return;
                m_Selected = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Selected"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("HatterFajta"));
                }
            }
        }

        public short HatterFajta
        {
            get {
                // 100 when selected and 101 otherwise; the Selected setter raises HatterFajta so
                // that bound backgrounds update.
                if (m_Selected) return 100;
                else return 101;
            }
        }
    }
}
