/*
 * Lets the user edit one EditableCimletRecord in a dialog and store it through
 * berdataprovider.CimletMuv. The constructor starts an edit on the record. The store button
 * commits the edit only after a valid record has been written, while the cancel button or closing
 * the window reverts it. Validation errors from the bound controls are counted, and Tarolhat
 * reports whether none remain.
 */
using System.Windows;
using System.ComponentModel;
using System;
using System.Windows.Input;
using System.Windows.Controls;


namespace berdotnet
{
	/// <summary>
	/// Interaction logic for CimletPopup.xaml
	/// </summary>
	public partial class CimletPopup : Window, INotifyPropertyChanged
	{
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;
		private EditableCimletRecord m_CimletRecord = null;

		private berdataprovider dbclient = null;

		public event PropertyChangedEventHandler PropertyChanged;

		public CimletPopup(berdataprovider DBClient,EditableCimletRecord cimletrec)
		{
			this.InitializeComponent();
			this.DataContext = this;

			this.dbclient = DBClient;

			this.CimletRecord = cimletrec;
			this.CimletRecord.BeginEdit();
			// DialogResult is still null only when the window closes without either button, since
			// both buttons set it. Only then is the edit cancelled here, so a stored record is not
			// reverted.
			this.Closing += (s, e) => { if (this.DialogResult == null) this.CimletRecord.CancelEdit(); };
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

		public EditableCimletRecord CimletRecord
		{
			get { return this.m_CimletRecord; }
			set
			{
				this.m_CimletRecord = value;
				if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("CimletRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			if (this.CimletRecord.IsValid())
			{
				string message = string.Empty;
				// A new record is sent as MuvType.Rogzites and an existing one as
				// MuvType.Modositas. The message is passed by ref so that a failed call can add
				// its reason to the error box.
				if (dbclient.CimletMuv(this.CimletRecord.Record, this.CimletRecord.UjCimlet ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref message))
				{
					this.CimletRecord.EndEdit();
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
			this.CimletRecord.CancelEdit();
			DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			// Example: two invalid fields give a count of 2, fixing one gives 1, and Tarolhat is
			// true only at 0.
			if (e.Action == ValidationErrorEventAction.Added) this.m_ErrorCount++; else this.m_ErrorCount--;
			if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				switch (e.SystemKey)
				{
					case Key.T:
						if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						break;
				}
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.MouseLeftButtonDown += delegate { DragMove(); };
		}

	}
}
