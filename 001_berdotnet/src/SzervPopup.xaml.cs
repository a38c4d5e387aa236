/*
 * Modal edit dialog for an EditableSzervRecord. The constructor begins an edit on the record.
 * Saving validates the record, gives a new record a code from UjSzervKod, and stores it through
 * SzervMuv. The edit is ended when the returned number is positive. Cancelling, or closing without
 * a DialogResult, rolls the edit back. Validation errors reported by the bindings are counted to
 * compute Tarolhat, which gates the Alt+T shortcut.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.Entity.SqlServer;

namespace berdotnet{
	public partial class SzervPopup : Window, System.ComponentModel.INotifyPropertyChanged{
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;

		private EditableSzervRecord m_SzervRecord;

		private berdataprovider dbclient = null;

		public SzervPopup(berdataprovider DBClient, EditableSzervRecord szervrec){
			InitializeComponent();
			this.DataContext = this;

			dbclient = DBClient;
			SzervRecord = szervrec;
			SzervRecord.BeginEdit();
			// Rolls back an edit left open by closing the window directly. Both buttons set
			// DialogResult, so this handler skips them.
			this.Closing += (s, e) => { if (this.DialogResult == null) SzervRecord.CancelEdit(); };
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
		public EditableSzervRecord SzervRecord{
			get {
				return m_SzervRecord;
			}
			set{
				m_SzervRecord = value;
				if(PropertyChanged != null)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzervRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e){
			if(SzervRecord.IsValid()){
				if(SzervRecord.UjSzerv){
					// The new code is written before saving. If the save fails, the code stays on
					// the record, and a retry calls UjSzervKod again.
					SzervRecord.Record.szerv_kod = dbclient.UjSzervKod();
				}
				string szMsg = string.Empty;
				// SzervMuv returns a number rather than a bool. Only a value above zero counts as
				// success; 0 or less shows the error box with szMsg.
				if(dbclient.SzervMuv(SzervRecord.Record, SzervRecord.UjSzerv ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref szMsg) > 0){
					SzervRecord.EndEdit();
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
			SzervRecord.CancelEdit();
			DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e){
			// Added increments and removal decrements the count, then Tarolhat is announced
			// because it has no setter of its own.
			if(e.Action == ValidationErrorEventAction.Added)
				m_ErrorCount++;
			else
				m_ErrorCount--;
			if(PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e){
			// Alt must be the only modifier. The key then arrives in SystemKey, and T triggers the
			// save button only while Tarolhat is true.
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
