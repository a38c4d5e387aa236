using System;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet{
	/// <summary>
	/// Edits one qualification (Szakk) of the qualification list of wind_szakk: the caller sets
	/// WindowTitle and SzakkRecord.UjSzakk, and reads SzakkRecord back when DialogResult is true.
	/// </summary>
	public partial class SzakkPopup : Window, System.ComponentModel.INotifyPropertyChanged{
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;

		private EditableSzakkepzettsegRecord m_SzakkRecord;

		private berdataprovider dbclient = null;

		public SzakkPopup(berdataprovider DBClient, EditableSzakkepzettsegRecord szakkrec){
			InitializeComponent();
			this.DataContext = this;

			dbclient = DBClient;
			SzakkRecord = szakkrec;
			SzakkRecord.BeginEdit();
			this.Closing += (s, e) => { if (this.DialogResult == null) SzakkRecord.CancelEdit(); };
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

		public EditableSzakkepzettsegRecord SzakkRecord{
			get {
				return m_SzakkRecord;
			}
			set{
				m_SzakkRecord = value;
				if(PropertyChanged != null)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzakkRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e){
			if(SzakkRecord.IsValid()){
				string szMsg = string.Empty;
				// Operation code 0 inserts and 1 updates, chosen by UjSzakk.
				if (dbclient.SzakkMuv(SzakkRecord.Record, SzakkRecord.UjSzakk ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref szMsg)){
					SzakkRecord.EndEdit();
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
			SzakkRecord.CancelEdit();
			DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e){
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

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
	}
}
