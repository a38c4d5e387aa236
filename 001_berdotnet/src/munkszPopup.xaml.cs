/*
 * Runs a modal edit of an EditableMunkszRecord. The window binds to itself, opens an edit on the
 * record in the constructor, and saves it through berdataprovider.MunkszMuv once the data passes
 * IsValid. A successful save commits the edit and returns DialogResult true. The cancel button, or
 * any close without a result, rolls the edit back.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet
{
	/// <summary>
	/// MunkszPopup.xaml interakciója
	/// </summary>
	public partial class MunkszPopup : Window, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;

		private EditableMunkszRecord m_MunkszRecord;

		berdataprovider dbclient = null;

		public MunkszPopup(berdataprovider DBClient, EditableMunkszRecord munkszrec)
		{
			InitializeComponent();
			this.DataContext = this;
			this.dbclient = DBClient;
			this.MunkszRecord = munkszrec;
			this.MunkszRecord.BeginEdit();
			this.Closing += (s, e) => { if (this.DialogResult == null) this.MunkszRecord.CancelEdit(); };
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

		/// <summary>
		/// Read-only and computed from m_ErrorCount, so Validation_Error must raise PropertyChanged
		/// for it when the count moves.
		/// </summary>
		public bool Tarolhat
		{
			get 
			{
				return m_ErrorCount == 0;
			}
		}

		public EditableMunkszRecord MunkszRecord
		{
			get { return m_MunkszRecord; }
			set 
			{
				m_MunkszRecord = value;
				if (PropertyChanged != null) 
					PropertyChanged(this, new PropertyChangedEventArgs("MunkszRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			if (MunkszRecord.IsValid())
			{
				//tárolás ha minden rendben van
				string Uzenet = string.Empty;

				// UjMunksz picks the operation: Rogzites when true, Modositas otherwise. Only a
				// true return commits; a false return leaves the dialog open so the user can
				// correct the data and retry.
				if (dbclient.MunkszMuv(this.MunkszRecord.Record, this.MunkszRecord.UjMunksz == true ? (Int16)MuvType.Rogzites : (Int16)MuvType.Modositas, ref Uzenet))
                {
                    MunkszRecord.EndEdit();
                    this.DialogResult = true;
                }
				else
					MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + Uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			else
            {
				MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }

		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			MunkszRecord.CancelEdit();
			this.DialogResult = false;
		}

		/// <summary>
		/// Added increments and any other action decrements, so the count follows the errors on
		/// screen. For example, two added then one removed leaves 1 and Tarolhat false; removing
		/// the second brings it to 0 and true.
		/// </summary>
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
			// While Alt is held, WPF reports the pressed key in SystemKey rather than Key, so
			// Alt+T is matched there.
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
