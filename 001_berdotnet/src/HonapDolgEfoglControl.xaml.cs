/*
 * A user control that shows one EditableEfoglalkRecord, taken through its NapRecord dependency
 * property, and tells its host when its delete button is pressed by raising DeleteButtonClicked.
 * The constructor makes the control the data context of LayoutRoot, so the XAML bindings resolve
 * against NapRecord.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet
{
    public partial class HonapDolgEfoglControl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        public HonapDolgEfoglControl()
        {
            InitializeComponent();
            // Setting the context on LayoutRoot and not on the control leaves the control's own
            // DataContext inherited, so a host can still bind NapRecord against its own data.
            LayoutRoot.DataContext = this;
        }

        public static readonly DependencyProperty NapRecordProperty =
            DependencyProperty.Register("NapRecord", typeof(EditableEfoglalkRecord), typeof(HonapDolgEfoglControl), new PropertyMetadata(null));

        public EditableEfoglalkRecord NapRecord
        {
            get { return (EditableEfoglalkRecord)GetValue(NapRecordProperty); }
            set { SetValue(NapRecordProperty, value); }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public event EventHandler DeleteButtonClicked;

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber a click does nothing.
            if (DeleteButtonClicked != null)
            {
                DeleteButtonClicked(this, EventArgs.Empty);
            }
        }
    }
}
