/*
 * Edits an EditableNyelvRecord in a modal dialog bound to itself. The constructor begins an edit.
 * Storing, by button or Alt+T, validates with IsValid, assigns a fresh nyelv_azon from
 * berdataprovider for a new record, then saves with NyelvMuv and commits on success. Cancelling,
 * or closing without a result, cancels the edit.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
	/// <summary>
	/// NyelvPopup.xaml interakciója
	/// </summary>
	public partial class NyelvPopup : Window, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;

		private EditableNyelvRecord m_NyelvRecord;

        berdataprovider dbclient = null;

		public NyelvPopup(berdataprovider DBClient, EditableNyelvRecord nyelvrec)
		{
			InitializeComponent();
			this.DataContext = this;
			this.dbclient = DBClient;
			this.NyelvRecord = nyelvrec;
			this.NyelvRecord.BeginEdit();
			this.Closing += (s, e) => { if (this.DialogResult == null) this.NyelvRecord.CancelEdit(); };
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

		public EditableNyelvRecord NyelvRecord
		{
			get { return m_NyelvRecord; }
			set 
			{
				m_NyelvRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("NyelvRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			if (NyelvRecord.IsValid())
			{
                if (NyelvRecord.UjNyelv)
                {
                    // A new record gets its identifier from UjNyelvAzon right before saving. This
                    // runs on every store attempt for a new record, so after a failed save the
                    // next click fetches a value again.
                    NyelvRecord.Record.nyelv_azon = dbclient.UjNyelvAzon(prgvar.IsMinovels);
                }

                //tárolás ha minden rendben van
                string Uzenet = string.Empty;

				// The operation follows UjNyelv: Rogzites for a new record, Modositas otherwise.
				// Uzenet receives the error text shown when the call returns false.
				if (dbclient.NyelvMuv(this.NyelvRecord.Record, this.NyelvRecord.UjNyelv == true ? (Int16)MuvType.Rogzites : (Int16)MuvType.Modositas, ref Uzenet))
                {
                    NyelvRecord.EndEdit();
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
			NyelvRecord.CancelEdit();
			// CancelEdit runs before DialogResult is set. The Closing handler then sees false
			// rather than null, so the edit is rolled back once.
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
						// The shortcut obeys Tarolhat, so Alt+T does nothing while a validation
						// error is pending. Otherwise it raises Click on TarolButton, which runs
						// the same handler as a mouse click.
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
			// A left-button press on the window starts DragMove, so the window can be moved by its
			// surface.
			this.MouseLeftButtonDown += (a, b) => DragMove();
		}
	}
}
