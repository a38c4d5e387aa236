/*
 * A user control that shows one EditableIdoadatRecord, given through the NapRecord dependency
 * property; the constructor makes the control LayoutRoot's data context so the XAML binds to it.
 */
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class HonapDolgNapControl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        public HonapDolgNapControl()
        {
            InitializeComponent();
            LayoutRoot.DataContext = this;
        }

        /// <summary>
        /// The null default means the control shows no record until a host sets or binds NapRecord.
        /// </summary>
        public static readonly DependencyProperty NapRecordProperty =
            DependencyProperty.Register("NapRecord", typeof(EditableIdoadatRecord), typeof(HonapDolgNapControl), new PropertyMetadata(null));

        public EditableIdoadatRecord NapRecord
        {
            get { return (EditableIdoadatRecord)GetValue(NapRecordProperty); }
            set { SetValue(NapRecordProperty, value); }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
