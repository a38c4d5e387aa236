/*
 * Modal edit dialog for an EditableKorkedvRecord. The constructor starts an edit on the record.
 * Saving validates the record and passes it to KorkedvMuv. The edit is then ended on success, or
 * cancelled by the cancel button or by a close without a result. Tarolhat follows the number of
 * live binding validation errors and gates the Alt+T shortcut.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet{
	public partial class KorkedvPopup : Window, System.ComponentModel.INotifyPropertyChanged{
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;

		private EditableKorkedvRecord m_KorkedvRecord;

		private berdataprovider dbclient = null;

		public KorkedvPopup(berdataprovider DBClient, EditableKorkedvRecord korkedvrec){
			InitializeComponent();
			// Bindings resolve against the window itself, so WindowTitle, Tarolhat and
			// KorkedvRecord are the binding sources.
			this.DataContext = this;

			dbclient = DBClient;
			KorkedvRecord = korkedvrec;
			KorkedvRecord.BeginEdit();
			// A close with DialogResult still null rolls the edit back. The save and cancel paths
			// set DialogResult first, so this handler skips them and CancelEdit never runs twice.
			this.Closing += (s, e) => { if (this.DialogResult == null) KorkedvRecord.CancelEdit(); };
		}

		public string WindowTitle{
			get{
				return m_WindowTitle;
			}
			set{
				m_WindowTitle = value;
				if(PropertyChanged != null)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WindowTitle"));
			}
		}

		public bool Tarolhat{
			get{
				return m_ErrorCount == 0;
			}
		}
		public EditableKorkedvRecord KorkedvRecord{
			get {
				return m_KorkedvRecord;
			}
			set{
				m_KorkedvRecord = value;
				if(PropertyChanged != null)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("KorkedvRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e){
			if(KorkedvRecord.IsValid()){
				string szMsg = string.Empty;
				// UjKorkedv selects MuvType.Rogzites, otherwise Modositas. On failure the window
				// stays open with the edit still active, so the user can retry or cancel.
				if (dbclient.KorkedvMuv(KorkedvRecord.Record, KorkedvRecord.UjKorkedv ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref szMsg)) {
					KorkedvRecord.EndEdit();
					DialogResult = true;
				}
				else{
					MessageBox.Show(this, "Hiba történt az adatok tárolása közben!" + Environment.NewLine + szMsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
			else{
				MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e){
			KorkedvRecord.CancelEdit();
			DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e){
			// Added raises the count and removal lowers it. With two invalid fields the count is
			// 2; fixing one leaves 1, so Tarolhat stays false.
			if(e.Action == ValidationErrorEventAction.Added)
				m_ErrorCount++;
			else
				m_ErrorCount--;
			if(PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e){
			if(e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
				switch(e.SystemKey){
					case System.Windows.Input.Key.T:
						if(Tarolhat)
							TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						break;
					default:
						break;
				}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e){
			this.MouseLeftButtonDown += (a, b) => {
				DragMove();
			};
		}

		#region INotifyPropertyChanged Members

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		#endregion
	}
}
