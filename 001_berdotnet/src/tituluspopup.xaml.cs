/*
 * Edits one EditableTitulusRecord in a modal window. The constructor starts an edit, and the store
 * button validates the record and saves it with TitulusMuv. Cancelling, or closing without a
 * result, calls CancelEdit. Tarolhat is true only while the count of binding validation errors is
 * zero, and it gates the Alt+T shortcut.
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
	/// Interaction logic for TitulusPopup.xaml
	/// </summary>
	public partial class TitulusPopup : Window, INotifyPropertyChanged
	{
		#region Adattagok
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;
		private berdataprovider dbclient = null;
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

		private EditableTitulusRecord m_TitulusRecord = null;
		public EditableTitulusRecord TitulusRecord
		{
			get { return m_TitulusRecord; }
			set
			{
				m_TitulusRecord = value;
				if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("TitulusRecord"));
			}
		}
		#endregion

		#region Konstruktor
		public TitulusPopup(berdataprovider DBClient, EditableTitulusRecord titulusrec)
		{
			this.InitializeComponent();
			this.DataContext = this;
			dbclient = DBClient;
			TitulusRecord = titulusrec;
			TitulusRecord.BeginEdit();
			// DialogResult stays null only when the window closes without either button, so only
			// that path rolls back here.
			this.Closing += (s, e) => { if (this.DialogResult == null) TitulusRecord.CancelEdit(); };
		}
		#endregion

		#region Eseménykezelők
		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			if (TitulusRecord.IsValid())
			{
                string hibaszoveg = string.Empty;
                // UjTitulus selects Rogzites or Modositas, and the provider fills hibaszoveg on
                // failure.
                if (dbclient.TitulusMuv(TitulusRecord.Record, TitulusRecord.UjTitulus ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibaszoveg))
                {
					// This is reached only after a successful save; a failure keeps the edit and
					// the window open.
					TitulusRecord.EndEdit();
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
			TitulusRecord.CancelEdit();
			DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			// Every Added increments and every other action decrements, so the count returns to 0
			// once each error is cleared.
			if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
			else
				m_ErrorCount--;
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				switch (e.SystemKey)
				{
					case Key.T:
						// The shortcut clicks the button only when storing is allowed.
						if(Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						break;
				}
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// DragMove requires the left button to be down, which this event ensures.
			this.MouseLeftButtonDown += (a, b) => this.DragMove();
		}
		#endregion
	}
}
