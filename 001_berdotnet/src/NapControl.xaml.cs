/*
 * User control that exposes one EditableNaptarRecord to its own XAML through NapRecord, with
 * itself as DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for NapControl.xaml
    /// </summary>
    public partial class NapControl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private EditableNaptarRecord m_NapRecord;

        public NapControl()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        public EditableNaptarRecord NapRecord
        {
            get
            {
                return this.m_NapRecord;
            }
            set
            {
                // Notifies only when a different record is assigned, so reassigning the same one
                // raises nothing and bindings do not refresh.
                if (this.m_NapRecord != value)
                {
                    this.m_NapRecord = value;
                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("NapRecord"));
                    }
                }
            }
        }

    }
}
