/*
 * Displays an EditableKeretesIdoadatRecord that a parent passes in through the NapRecord
 * dependency property, so it can be set by binding. LayoutRoot and LayoutRoot1 both use the
 * control itself as DataContext, so their bindings resolve paths through NapRecord.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for KeretesHonapNapControl.xaml
    /// </summary>
    public partial class KeretesHonapNapControl : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public KeretesHonapNapControl()
        {
            InitializeComponent();
            this.LayoutRoot.DataContext = this;
            this.LayoutRoot1.DataContext = this;
        }

        public EditableKeretesIdoadatRecord NapRecord
        {
            get { return (EditableKeretesIdoadatRecord)GetValue(NapRecordProperty); }
            set { SetValue(NapRecordProperty, value); }
        }

        /// <summary>
        /// The default is null, so bindings through NapRecord show nothing until a record is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty NapRecordProperty =
            DependencyProperty.Register("NapRecord", typeof(EditableKeretesIdoadatRecord),
              typeof(KeretesHonapNapControl), new PropertyMetadata(null));
    }
}
