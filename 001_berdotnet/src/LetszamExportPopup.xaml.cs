/*
 * A WPF dialog that lets the user pick one of two export modes, then confirm or cancel. Both mode
 * properties read one short field, so setting either flips the other and raises change
 * notifications for both. Alt+R raises the Rendben button's click, which sets DialogResult to
 * true, and Megsem sets it to false. Pressing the left mouse button on the window drags it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for LetszamExportPopup.xaml
	/// </summary>
	public partial class LetszamExportPopup : Window, INotifyPropertyChanged
	{
       

        public event PropertyChangedEventHandler PropertyChanged;

		private string m_WindowTitle = "";
		public LetszamExportPopup()
		{
			this.InitializeComponent();

			// Binding to itself lets bindings in the window resolve against WindowTitle and the
			// mode properties.
			this.DataContext = this;
			// The field already defaults to 0, so this call returns early and raises no
			// notification.
			this.Osszesitve = true;
		}

		public string WindowTitle
		{
			get { return m_WindowTitle; }
			set
			{
				m_WindowTitle = value;
				if (this.PropertyChanged != null)
					this.PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
			}

		}

		/// <summary>
		/// Holds 0 for Osszesitve and 1 for Dolgozonkent; the setters store only these two values.
		/// </summary>
		private short m_ExportFajta;

		public bool Osszesitve
		{
			get
			{
				return m_ExportFajta == 0;
			}
			set
			{
				// Returning early when the value already matches avoids redundant notifications.
				if (
					(value == true && m_ExportFajta == 0)
					|| (value == false && m_ExportFajta == 1)
					)
					return;

				m_ExportFajta = value ? (short)0 : (short)1;

				// Both names are raised because one field backs both properties, so bindings on
				// the other property refresh too.
				if (this.PropertyChanged != null)
				{
					this.PropertyChanged(this, new PropertyChangedEventArgs("Osszesitve"));
					this.PropertyChanged(this, new PropertyChangedEventArgs("Dolgozonkent"));
				}
			}
		}

		public bool Dolgozonkent
		{
			get
			{
				return m_ExportFajta == 1;
			}
			set
			{
				if (
					(value == true && m_ExportFajta == 1)
					|| (value == false && m_ExportFajta == 0)
					)
					return;

				m_ExportFajta = value ? (short)1 : (short)0;

				if (this.PropertyChanged != null)
				{
					this.PropertyChanged(this, new PropertyChangedEventArgs("Dolgozonkent"));
					this.PropertyChanged(this, new PropertyChangedEventArgs("Osszesitve"));
				}
			}
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				switch (e.SystemKey)
				{
					// With Alt held, WPF reports the key in SystemKey rather than Key.
					case Key.R: this.RendbenButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, this.RendbenButton)); break;
				}
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			//install mouse down event handler
			this.MouseLeftButtonDown += delegate { DragMove(); };

		}

		private void RendbenButton_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes a window shown with ShowDialog and returns this value to
			// the caller.
			this.DialogResult = true;
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
	}

}
