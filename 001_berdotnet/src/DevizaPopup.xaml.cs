/*
 * Edits one EditableBDevizaTipRecord in a dialog and stores it through
 * berdataprovider.BDevizaTipMuv. BeginEdit runs at construction, EndEdit runs only after a
 * successful write, and CancelEdit runs on the cancel button or when the window closes without a
 * button. A running count of validation errors drives Tarolhat, which gates the Alt+T shortcut for
 * the store button.
 */
using System.Windows;
using System.ComponentModel;
using System;
using System.Windows.Input;
using System.Windows.Controls;

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for DevizaPopup.xaml
	/// </summary>
	public partial class DevizaPopup : Window, INotifyPropertyChanged
	{
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;
		private EditableBDevizaTipRecord m_DevizaRecord = null;

		private berdataprovider dbclient = null;

		public event PropertyChangedEventHandler PropertyChanged;

		public DevizaPopup(berdataprovider DBClient, EditableBDevizaTipRecord drec)
		{
			this.InitializeComponent();
			// Bindings in the XAML resolve against the window itself, so they reach WindowTitle,
			// Tarolhat and DevizaRecord.
			this.DataContext = this;

			this.dbclient = DBClient;

			this.DevizaRecord = drec;
			this.DevizaRecord.BeginEdit();
			this.Closing += (s, e) => { if (this.DialogResult == null) this.DevizaRecord.CancelEdit(); };
		}

		public string WindowTitle
		{
			get { return this.m_WindowTitle; }
			set
			{
				this.m_WindowTitle = value;
				if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
			}
		}

		public bool Tarolhat
		{
			get { return this.m_ErrorCount == 0; }
		}

		public EditableBDevizaTipRecord DevizaRecord
		{
			get { return this.m_DevizaRecord; }
			set
			{
				this.m_DevizaRecord = value;
				if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("DevizaRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			if (this.DevizaRecord.IsValid())
			{
				string message = string.Empty;
				if (dbclient.BDevizaTipMuv(this.DevizaRecord.Record, this.DevizaRecord.UjDevizaTip ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref message))
				{
					// The edit is committed only after the write succeeds; on failure it stays
					// open and the dialog remains up for another try.
					this.DevizaRecord.EndEdit();
					DialogResult = true;
				}
				else
				{
					MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				}
				
			}
			else
			{
				MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			this.DevizaRecord.CancelEdit();
			DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			if (e.Action == ValidationErrorEventAction.Added) this.m_ErrorCount++; else this.m_ErrorCount--;
			if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				// While Alt is held, WPF reports the pressed key in SystemKey instead of Key.
				switch (e.SystemKey)
				{
					case Key.T:
						// Raising Click runs TarolButton_Click as a mouse click would, but only
						// while no validation error is pending.
						if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						break;
				}
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Once the window has loaded, pressing the left mouse button on it lets the user drag
			// the window with that press.
			this.MouseLeftButtonDown += delegate { DragMove(); };
		}

	}
}
