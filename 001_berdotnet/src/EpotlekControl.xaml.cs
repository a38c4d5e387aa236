/*
 * Hosts one previous-supplement record in a user control that binds to itself and raises a change
 * notification when the record is replaced.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for EpotlekControl.xaml
	/// </summary>
	public partial class EpotlekControl : UserControl, INotifyPropertyChanged
	{

		public event PropertyChangedEventHandler PropertyChanged;

		private EditableElozoPotlekRecord m_EpotlekRecord = null;

		public EpotlekControl(EditableElozoPotlekRecord eprecord)
		{
			InitializeComponent();
			this.DataContext = this;

			EpotlekRecord = eprecord;
		}

		public EditableElozoPotlekRecord EpotlekRecord
		{
			get { return m_EpotlekRecord; }

			set
			{
				// Reassigning the same instance raises no notification, so bindings are not
				// refreshed needlessly.
				if (m_EpotlekRecord == value) return;


				m_EpotlekRecord = value;

				if (this.PropertyChanged != null)
				{
					this.PropertyChanged(this, new PropertyChangedEventArgs("EpotlekRecord"));
				}

			}
		}


	}
}
