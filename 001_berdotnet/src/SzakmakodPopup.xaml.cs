/*
 * Modal edit dialog for an EditableSzakmakodRecord. The constructor opens an edit on the record
 * and remembers a type flag. Saving validates the record, then stores it through SzakmakodMuv when
 * the flag is 0. For any other flag value, it copies the record into a Szakkj25 and stores it
 * through Szakmakod25Muv. Success ends the edit. The cancel button, or a close without
 * DialogResult, cancels it. An error count from binding validation drives Tarolhat and the Alt+T
 * shortcut.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.Entity.SqlServer;

namespace berdotnet{
	public partial class SzakmakodPopup : Window, System.ComponentModel.INotifyPropertyChanged{
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;

		private EditableSzakmakodRecord m_SzakmakodRecord;

		private berdataprovider dbclient = null;
		/// <summary>
		/// Set only in the constructor and read only when saving; any nonzero value takes the
		/// Szakkj25 branch.
		/// </summary>
		private short m_tipus = 0;//0 , 1 - 2025-es

		public SzakmakodPopup(berdataprovider DBClient, EditableSzakmakodRecord szakmakodrec, short tipus = 0){
			InitializeComponent();
			this.DataContext = this;

			dbclient = DBClient;
			m_tipus = tipus;
			SzakmakodRecord = szakmakodrec;
			SzakmakodRecord.BeginEdit();
			// When DialogResult is still null at closing, the close came from outside the buttons,
			// so the edit is rolled back.
			this.Closing += (s, e) => { if (this.DialogResult == null) SzakmakodRecord.CancelEdit(); };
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
		public EditableSzakmakodRecord SzakmakodRecord{
			get {
				return m_SzakmakodRecord;
			}
			set{
				m_SzakmakodRecord = value;
				if(PropertyChanged != null)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzakmakodRecord"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e){
			if(SzakmakodRecord.IsValid()){
				string szMsg = string.Empty;
				bool sikerult;
				if(m_tipus == 0){
					// UjSzakmakod chooses Rogzites over Modositas in both branches, so the
					// operation type does not depend on m_tipus.
					sikerult = dbclient.SzakmakodMuv(SzakmakodRecord.Record, SzakmakodRecord.UjSzakmakod ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref szMsg);
				}
				else{
					// Only szakkj_kod, szakkj_megnev and szakkj_haszn are copied into the new
					// Szakkj25; no other field of the record reaches Szakmakod25Muv.
					Szakkj25 szmk25rec = new Szakkj25()
					{
						szakkj_kod = SzakmakodRecord.Record.szakkj_kod,
						szakkj_megnev = SzakmakodRecord.Record.szakkj_megnev,
						szakkj_haszn = SzakmakodRecord.Record.szakkj_haszn
					};
					sikerult = dbclient.Szakmakod25Muv(szmk25rec, SzakmakodRecord.UjSzakmakod ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref szMsg);
				}
				// Both branches meet here. A false result keeps the dialog open with the edit
				// still pending.
				if (sikerult){
					SzakmakodRecord.EndEdit();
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
			SzakmakodRecord.CancelEdit();
			DialogResult = false;
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e){
			// The count rises on Added and falls otherwise. Tarolhat is true only when it is back
			// at 0.
			if(e.Action == ValidationErrorEventAction.Added)
				m_ErrorCount++;
			else
				m_ErrorCount--;
			if(PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
		}

		private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e){
			// Alt+T fires TarolButton's Click routed event only while Tarolhat is true; a plain T
			// is ignored.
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
