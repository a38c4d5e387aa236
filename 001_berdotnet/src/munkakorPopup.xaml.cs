/*
 * Lets the user edit an EditableMunkakorRecord in a modal dialog and store it through
 * berdataprovider. The constructor starts an edit on the record and makes the window its own
 * binding source, and binding validation errors are counted to drive Tarolhat. Storing, by button
 * or Alt+T, checks IsValid and calls MunkakorMuv. On success it ends the edit and closes with
 * DialogResult true. Cancelling, or closing the window without a result, cancels the edit instead.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
	/// <summary>
	/// MunkakorPopup.xaml interakciója
	/// </summary>
	public partial class MunkakorPopup : Window, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private string m_WindowTitle = "";
		/// <summary>
		/// Count of binding validation errors currently reported; Tarolhat is true only while it is
		/// zero.
		/// </summary>
		private int m_ErrorCount = 0;

		private EditableMunkakorRecord m_MunkakorRecord;

        berdataprovider dbclient = null;

		public MunkakorPopup(berdataprovider DBClient, EditableMunkakorRecord munkrec)
		{
			InitializeComponent();
			// With the window as DataContext, bindings resolve against WindowTitle, Tarolhat and
			// MunkakorRecord, which is why those raise PropertyChanged.
			this.DataContext = this;
			this.dbclient = DBClient;
			this.MunkakorRecord = munkrec;
			this.MunkakorRecord.BeginEdit();
			// Setting DialogResult closes the window, so this calls CancelEdit only when the
			// window closes with no result set. After MegsemButton_Click it sees false and does
			// not cancel a second time.
			this.Closing += (s, e) => { if (this.DialogResult == null) this.MunkakorRecord.CancelEdit(); };
		}

		public string WindowTitle
		{
			get { return m_WindowTitle; }
			set
			{
				m_WindowTitle = value;
				if (PropertyChanged != null) 
					PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
			}
		}

		public bool Tarolhat
		{
			get 
			{
				return m_ErrorCount == 0;
			}
		}

		public EditableMunkakorRecord MunkakorRecord
		{
			get { return m_MunkakorRecord; }
			set 
			{
				m_MunkakorRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MunkakorRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			if (MunkakorRecord.IsValid())
			{
				//tárolás:
				string Uzenet = string.Empty;

                // New records are sent as Rogzites, existing ones as Modositas. On failure Uzenet
                // carries the message shown, and the dialog stays open with the edit still in
                // progress.
                if (dbclient.MunkakorMuv(this.MunkakorRecord.Record, this.MunkakorRecord.UjMunkakor == true ? (Int16)MuvType.Rogzites : (Int16)MuvType.Modositas, ref Uzenet))
                {
                    MunkakorRecord.EndEdit();
                    this.DialogResult = true;
                }
				else
					MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + Uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);


            }
			else
				MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

		
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			MunkakorRecord.CancelEdit();
			this.DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			if (e.Action == ValidationErrorEventAction.Added)
				m_ErrorCount += 1;
			else
				m_ErrorCount -= 1;
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				switch (e.SystemKey)
				{
					case Key.T:
						if (Tarolhat)
							TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						break;

					default:
						break;
				}
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.MouseLeftButtonDown += (a, b) => DragMove();
		}
	}
}
