/*
 * A user control that shows one EditableNaptarRecord, kept in a plain field behind NapRecord and
 * announced through PropertyChanged so the XAML bindings refresh.
 */
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class HonapNapControl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        public HonapNapControl()
        {
            InitializeComponent();
            // The control's own DataContext is replaced here, so it no longer inherits its
            // parent's data.
            this.DataContext = this;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private EditableNaptarRecord m_NapRecord;

        public EditableNaptarRecord NapRecord
        {
            get { return m_NapRecord; }
            set
            {
                // Assigning the same instance again raises no notification.
                if (m_NapRecord == value) return;

                m_NapRecord = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("NapRecord"));
                }
            }
        }
    }
}
