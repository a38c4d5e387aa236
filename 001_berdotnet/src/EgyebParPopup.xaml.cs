/*
 * Edits one EditableEgyebvaltRecord in a dialog. The constructor begins an edit, the store button
 * commits it and closes with DialogResult true, and the cancel button or a closing without a
 * button reverts it. Validation errors reported by bound controls are counted to keep Tarolhat,
 * which gates the Alt+T shortcut, up to date.
 */
using System.Windows;
using System.ComponentModel;
using System;
using System.Windows.Input;
using System.Windows.Controls;

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for EgyebParPopup.xaml
	/// </summary>
	public partial class EgyebParPopup : Window, INotifyPropertyChanged
	{
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;
		private EditableEgyebvaltRecord m_EgyebParRecord = null;

		private berdataprovider dbclient = null;

		public event PropertyChangedEventHandler PropertyChanged;

		public EgyebParPopup(berdataprovider DBClient, EditableEgyebvaltRecord eprec)
		{
			this.InitializeComponent();
			this.DataContext = this;

			this.dbclient = DBClient;

			// The field is set directly, so no PropertyChanged is raised for EgyebParRecord during
			// construction.
			this.m_EgyebParRecord = eprec;
			this.EgyebParRecord.BeginEdit();
			this.Closing += (s, e) => { if (this.DialogResult == null) this.EgyebParRecord.CancelEdit(); };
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

		public EditableEgyebvaltRecord EgyebParRecord
		{
			get { return this.m_EgyebParRecord; }
			set
			{
				this.m_EgyebParRecord = value;
				if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("EgyebParRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			// No validity check or data provider call happens here. The edit is committed and the
			// dialog closes with DialogResult true, which also keeps the closing handler from
			// cancelling.
			this.EgyebParRecord.EndEdit();
			DialogResult = true;
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			this.EgyebParRecord.CancelEdit();
			DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			// Removed events decrement the count, so it returns to 0 once every reported error is
			// cleared, and listeners re-read Tarolhat.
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
