/*
 * Wraps one EditableLetszamNaptarRecord in a user control that is its own DataContext, exposing
 * the record through a property that raises PropertyChanged when a different record is assigned.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for LetszamNapControl.xaml
    /// </summary>
    public partial class LetszamNapControl : UserControl, INotifyPropertyChanged
    {
        EditableLetszamNaptarRecord m_LetszamNapRecord;

        public LetszamNapControl(EditableLetszamNaptarRecord letszamrec)
        {
            InitializeComponent();

            this.DataContext = this;

            // Written straight to the field, so constructing the control raises no PropertyChanged
            // event.
            m_LetszamNapRecord = letszamrec;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public EditableLetszamNaptarRecord LetszamNapRecord
        {
            set
            {
                // Assigning the same record again returns early, so no change event fires.
                if (m_LetszamNapRecord == value)
                    return;
                m_LetszamNapRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetszamNapRecord"));
                }
            }
            get
            {
                return m_LetszamNapRecord;
            }
        }
    }
}
