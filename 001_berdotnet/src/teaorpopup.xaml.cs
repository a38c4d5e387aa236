/*
 * Edits one EditableTeaorRecord in a modal window. The constructor starts an edit, and the store
 * button validates the record and writes it through berdataprovider. Cancelling, or closing
 * without a result, calls CancelEdit. A running count of binding validation errors drives
 * Tarolhat, which also gates the Alt+T shortcut.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.Entity;

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for TeaorPopup.xaml
	/// </summary>
	public partial class TeaorPopup : Window, INotifyPropertyChanged
	{
		#region Adattagok
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;
		private berdataprovider dbclient = null;
		/// <summary>
		/// 0 stores through TeaorMuv; any other value stores a Teaor25 copy through Teaor25Muv.
		/// </summary>
		private short m_tipus = 0;
		#endregion

		#region Propertyk
		public event PropertyChangedEventHandler PropertyChanged;
		public string WindowTitle
		{
			get { return m_WindowTitle; }
			set
			{
				m_WindowTitle = value;
				if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
			}
		}

		public bool Tarolhat 
		{
			get { return m_ErrorCount == 0; }
		}

		private EditableTeaorRecord m_TeaorRecord = null;
		public EditableTeaorRecord TeaorRecord
		{
			get { return m_TeaorRecord; }
			set
			{
				m_TeaorRecord = value;
				if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("TeaorRecord"));
			}
		}
		#endregion

		#region Konstruktor
		public TeaorPopup(berdataprovider DBClient, EditableTeaorRecord teaorrec,short tipus = 0)
		{
			this.InitializeComponent();
			this.DataContext = this;
			dbclient = DBClient;
			m_tipus = tipus;
			TeaorRecord = teaorrec;
			TeaorRecord.BeginEdit();
			// Both buttons set DialogResult before Closing runs, so only a close by other means
			// reaches this CancelEdit, and Cancel's own CancelEdit is not repeated.
			this.Closing += (s, e) => { if (this.DialogResult == null) TeaorRecord.CancelEdit(); };
		}
		#endregion

		#region Eseménykezelők
		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			if (TeaorRecord.IsValid())
			{
				string hibaszoveg = string.Empty;
				bool ret;
				if (m_tipus == 0)
				{
					// UjTeaor picks Rogzites for a new record and Modositas for an existing one;
					// hibaszoveg receives the provider's error text.
					ret = dbclient.TeaorMuv(TeaorRecord.Record, TeaorRecord.UjTeaor ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibaszoveg);
				}
				else
				{
					// Only these three fields carry over to the copy.
					Teaor25 t = new Teaor25()
					{
						teaor_kod = TeaorRecord.Record.teaor_kod,
						teaor_megnev = TeaorRecord.Record.teaor_megnev,
						teaor_haszn = TeaorRecord.Record.teaor_haszn
					};
					ret = dbclient.Teaor25Muv(t, TeaorRecord.UjTeaor ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibaszoveg);
				}
				if (ret)
				{
					// On failure EndEdit is skipped and the window stays open, so the user can
					// retry.
					TeaorRecord.EndEdit();
					DialogResult = true;
				}
				else
				{
					MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + System.Environment.NewLine + hibaszoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
			else
			{
				MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			TeaorRecord.CancelEdit();
			DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			// Two invalid fields give a count of 2; fixing one gives 1, and Tarolhat turns true
			// only at 0.
			if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
			else
				m_ErrorCount--;
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				// With Alt held, WPF reports the letter in SystemKey, and the exact Alt test
				// rejects Ctrl+Alt+T.
				switch (e.SystemKey)
				{
					case Key.T:
						if(Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						break;
				}
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.MouseLeftButtonDown += (a, b) => this.DragMove();
		}
		#endregion
	}
}
