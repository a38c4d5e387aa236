/*
 * A WPF dialog edits one EditableUtalasCsoportRecord and stores it through berdataprovider. The
 * constructor opens an edit on the record. Saving validates the record, gives a new record a fresh
 * code, turns its parameters into XML and calls UcsopMuv. Success commits the edit and closes the
 * dialog with true. Cancelling, or closing with no result, rolls the edit back. A count of binding
 * errors drives Tarolhat, which the Alt+T shortcut checks.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using System.Windows.Controls;

namespace berdotnet
{
	public partial class UcsopPopup : Window, INotifyPropertyChanged
	{
		EditableUtalasCsoportRecord m_UcsopRecord;

		private string m_WindowTitle = "";
		/// <summary>
		/// Number of current binding validation errors, kept by Validation_Error; Tarolhat is true
		/// only while it is zero.
		/// </summary>
		private int m_ErrorCount = 0;

		private berdataprovider dbclient =null;

		public event PropertyChangedEventHandler PropertyChanged;

		public UcsopPopup(berdataprovider DBClient, EditableUtalasCsoportRecord ucsoprec)
		{
			this.InitializeComponent();
			this.DataContext = this;
			dbclient = DBClient;
			this.UcsopRecord = ucsoprec;
			UcsopRecord.BeginEdit();
			// Closing the window any other way leaves DialogResult null, so the pending edit is
			// cancelled; the button handlers set DialogResult first, so this step skips them.
			this.Closing += (s, e) => { if (this.DialogResult == null) UcsopRecord.CancelEdit(); };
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

		public bool Tarolhat
		{
			get { return m_ErrorCount == 0; }
		}

		public EditableUtalasCsoportRecord UcsopRecord
		{
			get { return m_UcsopRecord; }
			set { m_UcsopRecord = value;
				if (this.PropertyChanged != null)
					this.PropertyChanged(this, new PropertyChangedEventArgs("UcsopRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			if (UcsopRecord.IsValid())
			{
				if (UcsopRecord.UjUcsop)
				{
					UcsopRecord.Record.ucsopkod = dbclient.UjUcsopKod();
				}
				string hibauz = string.Empty;

				UcsopRecord.Record.ucsopparam = dbclient.UtalasCsoportParameterXmlbe(UcsopRecord.UtalasPar);
				// The new-or-existing operation follows UjUcsop; when the call returns false,
				// hibauz holds the error text shown to the user.
				if (dbclient.UcsopMuv(UcsopRecord.Record,UcsopRecord.UjUcsop ? (short)BaseTorzsMuvelet.TorzsElofordulas.torzsUj : (short)BaseTorzsMuvelet.TorzsElofordulas.torzsMeglevo, ref hibauz))
				{
					UcsopRecord.EndEdit();
					this.DialogResult = true;
				}
				else
				{
					MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				}

			}
			else
			{
				MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			UcsopRecord.CancelEdit();
			this.DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			// An Added action adds one and any other action subtracts one; raising Tarolhat lets
			// bindings re-read it.
			if (e.Action == ValidationErrorEventAction.Added)
				m_ErrorCount++;
			else
				m_ErrorCount--;

			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// While Alt is held, WPF reports the letter in SystemKey rather than Key, so Alt+T is
			// matched there.
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
				switch (e.SystemKey)
				{
					case Key.T:
						if (this.Tarolhat)
							this.TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, this.TarolButton));
						break;
				}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// A left mouse press anywhere on the window starts dragging the window.
			this.MouseLeftButtonDown += (a, b) => { this.DragMove(); };
		}
	}
}
