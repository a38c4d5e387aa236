/*
 * Modal edit dialog for an EditableKozterjRecord, built like the other record popups. The
 * constructor opens an edit on the record. Saving checks IsValid and stores the record through
 * KozterjMuv. The edit is ended on success, or cancelled by the cancel button or when the window
 * closes with no DialogResult. Binding validation errors are counted so that Tarolhat can gate the
 * Alt+T save shortcut.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace berdotnet{
	public partial class KozterjPopup : Window, System.ComponentModel.INotifyPropertyChanged{
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;

		private EditableKozterjRecord m_KozterjRecord;

		private berdataprovider dbclient = null;

		public KozterjPopup(berdataprovider DBClient, EditableKozterjRecord kozterjrec){
			InitializeComponent();
			this.DataContext = this;

			dbclient = DBClient;
			KozterjRecord = kozterjrec;
			KozterjRecord.BeginEdit();
			// A null DialogResult means neither button finished the dialog, so the pending edit is
			// discarded here. Buttons set DialogResult before closing, so their own EndEdit or
			// CancelEdit is not repeated.
			this.Closing += (s, e) => { if (this.DialogResult == null) KozterjRecord.CancelEdit(); };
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
		public EditableKozterjRecord KozterjRecord{
			get {
				return m_KozterjRecord;
			}
			set{
				m_KozterjRecord = value;
				if(PropertyChanged != null)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("KozterjRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e){
			if(KozterjRecord.IsValid()){
				string szMsg = string.Empty;
				// UjKozter picks MuvType.Rogzites for the call, otherwise Modositas. szMsg
				// receives the provider's message and is appended to the error box if the call
				// returns false.
				if (dbclient.KozterjMuv(KozterjRecord.Record, KozterjRecord.UjKozter ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref szMsg)) {
					KozterjRecord.EndEdit();
					// Assigning DialogResult closes a window shown with ShowDialog and returns
					// true to the caller.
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
			KozterjRecord.CancelEdit();
			DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e){
			// Any action other than Added counts as a removal. Tarolhat is computed, so its change
			// must be announced here.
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
			// DragMove needs the left button held down, which is true inside a MouseLeftButtonDown
			// handler, so a press anywhere on the window starts a drag.
			this.MouseLeftButtonDown += (a, b) => {
				DragMove();
			};
		}

		#region INotifyPropertyChanged Members

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		#endregion
	}
}
