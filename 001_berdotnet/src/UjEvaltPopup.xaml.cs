/*
 * Modal WPF dialog that edits an EditableUjEvaltRecord and stores it through
 * berdataprovider.UjEvaltMuv. The constructor begins the edit. The store button ends it only after
 * the database call succeeds. The cancel button, or closing without a result, cancels it. Binding
 * validation errors are counted to drive Tarolhat, which gates the Alt+T shortcut.
 */
using System;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace berdotnet
{
	public partial class UjEvaltPopup : Window, System.ComponentModel.INotifyPropertyChanged
	{
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private string m_WindowTitle = "";
		public string WindowTitle
		{
			get => m_WindowTitle;
			set
			{
				m_WindowTitle = value;
				if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
			}
		}

		private int m_ErrorCount = 0;
		/// <summary>
		/// True only while no binding validation error is active; Validation_Error keeps the
		/// counter and raises the change notice for this property.
		/// </summary>
		public bool Tarolhat { get => m_ErrorCount == 0; }

		private EditableUjEvaltRecord m_UjEvaltRecord;

		public EditableUjEvaltRecord UjEvaltRecord
		{
			get => m_UjEvaltRecord;
			set
			{
				m_UjEvaltRecord = value;
				if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UjEvaltRecord"));
			}	
		}

		private berdataprovider dbclient = null;

		public UjEvaltPopup(berdataprovider DBClient, EditableUjEvaltRecord trec)
		{
			this.InitializeComponent();

			this.DataContext = this;

			dbclient = DBClient;

			UjEvaltRecord = trec;

			UjEvaltRecord.BeginEdit();
			// DialogResult stays null only when the window is closed without either button setting
			// it, such as through the title bar, so that path also rolls back the edit begun
			// above.
			this.Closing += (s, e) => { if (this.DialogResult == null) UjEvaltRecord.CancelEdit(); };
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			if (UjEvaltRecord.IsValid())
			{
				string errstring = string.Empty;
				// A new record is inserted with Rogzites and an existing one updated with
				// Modositas; on failure errstring carries the provider's message and the edit
				// stays open for another try.
				if (dbclient.UjEvaltMuv(UjEvaltRecord.Record, (UjEvaltRecord.UjUjEValt == true) ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errstring))
				{
					UjEvaltRecord.EndEdit();
					this.DialogResult = true;
				}
				else
				{
					MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + errstring, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
			else
			{
				MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			UjEvaltRecord.CancelEdit();
			this.DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			if (e.Action == ValidationErrorEventAction.Added)
				m_ErrorCount++;
			else
				m_ErrorCount--;

			if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				switch (e.SystemKey)
				{
					case Key.T:
						// Alt+T acts as the store button only while no validation error is
						// pending.
						if (Tarolhat == true) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						break;
				}
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			MouseLeftButtonDown += (a, b) => { DragMove(); };
		}
	}
}
