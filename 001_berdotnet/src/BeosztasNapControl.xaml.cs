// BeosztasNapControl.xaml.cs
/////////////////////////////////////////////////////////////

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class BeosztasNapControl : UserControl, INotifyPropertyChanged
    {
        #region :: VÁLTOZÓK ::
        private EditableBeosztasNaptarRecord m_NapRecord = null;
        #endregion

        #region :: FÜGGVÉNYEK , ELJÁRÁSOK ::

        public BeosztasNapControl()
        {
            this.InitializeComponent();
            // Bindings inside the control resolve against NapRecord on this instance.
            this.DataContext = this;
        }

        public EditableBeosztasNaptarRecord NapRecord
        {
            get
            {
                return this.m_NapRecord;
            }
            // Raises a notification on every assignment, including null, so bindings follow when
            // the caller swaps in another day's record.
            set
            {
                m_NapRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NapRecord"));
                }
            }
        }
        #endregion

        #region :: EVENT HANDLER ::

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
