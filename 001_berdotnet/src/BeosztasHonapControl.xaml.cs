// BeosztasHonapControl.xaml.cs
/////////////////////////////////////////////////////////////

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace berdotnet
{
    public partial class BeosztasHonapControl : UserControl, INotifyPropertyChanged
    {
        #region :: VÁLTOZÓK ::
        /// <summary>
        /// The month number this control stands for. It is set only in the constructor. A value of
        /// 0 makes Fejlec true.
        /// </summary>
        private int m_Honapsorsz = 0;
        private decimal m_HaviBeosztOrak = 0;
        private decimal m_NaptarOrak = 0;
        #endregion

        #region :: FÜGGVÉNYEK , ELJÁRÁSOK ::
        public BeosztasHonapControl(int honapsorsz)
        {
            this.InitializeComponent();
            // The control is its own DataContext, so its XAML binds to HonapNev, the hour totals
            // and Fejlec directly.
            this.DataContext = this;
            m_Honapsorsz = honapsorsz;
        }

        public string HonapNev
        {
            get
            {
                // Looks up the entry in prgvar.Honapok whose Kod equals the stored number. It
                // returns null when no entry matches.
                return prgvar.Honapok.Where(h => h.Kod == m_Honapsorsz).Select(h=> h.Nev).FirstOrDefault();
            }
        }

        public decimal HaviBeosztOrak
        {
            get
            {
                return this.m_HaviBeosztOrak;
            }
            set
            {
                this.m_HaviBeosztOrak = value;
                // Notifies bindings so that an updated total is redrawn in the control.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("HaviBeosztOrak"));
            }
        }

        public decimal NaptarOrak
        {
            get
            {
                return this.m_NaptarOrak;
            }
            set
            {
                this.m_NaptarOrak = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("NaptarOrak"));
            }
        }

        public bool Fejlec
        {
            get
            {
                // True only for a control built with 0. The month number never changes after
                // construction, so this and HonapNev raise no change notifications.
                return (m_Honapsorsz == 0);
            }
        }

        public int HonapSorsz
        {
            get
            {
                return m_Honapsorsz;
            }
        }
        #endregion

        #region :: EVENT HANDLER ::
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
