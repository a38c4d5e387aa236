/*
 * Dialog that edits the start and end dates of one NemKellSzakkepzesiAdat record and checks them
 * through IDataErrorInfo. The date properties read and write the held record directly. Each date
 * setter announces both dates, so the cross-check between them is re-evaluated on the partner
 * field too. The validation rules live in the private IsValid(string), which backs both the
 * indexer and the public IsValid(). The save button performs no storage, no edit is opened on the
 * record, and the dialog only reports its outcome through DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace berdotnet
{
	/// <summary>
	/// NemkellSzakkepzPopup.xaml interakciója
	/// </summary>
	public partial class NemkellSzakkepzPopup : Window, INotifyPropertyChanged, IDataErrorInfo
	{
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;

		private NemKellSzakkepzesiAdat m_NemkellSzakkepzesiRecord;
		private bool m_Ujintervall;

		public event PropertyChangedEventHandler PropertyChanged;

		berdataprovider dbclient = null;

		public NemkellSzakkepzPopup(berdataprovider DBClient, NemKellSzakkepzesiAdat nemkellszak)
		{
			InitializeComponent();
			this.DataContext = this;
			this.dbclient = DBClient;
			// Stored in the field directly, with no change notification and no BeginEdit. Edits
			// made through the date properties go straight into this object, and the cancel
			// handler does nothing to undo them.
			m_NemkellSzakkepzesiRecord = nemkellszak;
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

        public NemKellSzakkepzesiAdat NemkellSzakkepzesiRecord
        {
            get
            {
                return m_NemkellSzakkepzesiRecord;
            }
        }

        public DateTime? NemSzakkepz_Ig
        {
            get { return m_NemkellSzakkepzesiRecord.NemSzakkepz_Ig; }
            set
            {
                m_NemkellSzakkepzesiRecord.NemSzakkepz_Ig = value;
                if (PropertyChanged != null)
                {
                    // Both names are raised because each date's error depends on the other. Moving
                    // Ig before Tol must also mark the Tol field invalid, and moving it back must
                    // clear that error.
                    PropertyChanged(this, new PropertyChangedEventArgs("NemSzakkepz_Ig"));
                    PropertyChanged(this, new PropertyChangedEventArgs("NemSzakkepz_Tol"));
                }
            }
        }

        public DateTime? NemSzakkepz_Tol
        {
            get 
            { 
                return m_NemkellSzakkepzesiRecord.NemSzakkepz_Tol; 
            }
            set
            {                
                m_NemkellSzakkepzesiRecord.NemSzakkepz_Tol = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NemSzakkepz_Tol"));
                    PropertyChanged(this, new PropertyChangedEventArgs("NemSzakkepz_Ig"));
                }
            }
        }

        public bool UjIntervall
        {
            get
            {
                return m_Ujintervall;
            }
            set
            {
                m_Ujintervall = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UjIntervall"));
                }
            }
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

		public string this[string propertyName]
		{
			get
			{
				// IDataErrorInfo indexer: a null or empty return means the named property is
				// valid.
				return IsValid(propertyName);
			}
		}

		public bool IsValid()
		{
			// True only when neither date has a message. A null Tol alone makes this false, while
			// a null Ig is accepted.
			return string.IsNullOrEmpty(IsValid("NemSzakkepz_Ig")) &&
				string.IsNullOrEmpty(IsValid("NemSzakkepz_Tol"));
		}

		private string IsValid(string propertyName)
		{
			string message = null;
			switch (propertyName)
            {
                case "NemSzakkepz_Tol":
                    // Tol is required. Example: with Tol one day after Ig, this case gives the
                    // "later than the end" message and the Ig case below gives its own message, so
                    // both fields show an error.
                    if (m_NemkellSzakkepzesiRecord.NemSzakkepz_Tol == null)
                    {
                        message = "Az időintervallum kezdetét kötelező megadni!";
                    }
                    else if (m_NemkellSzakkepzesiRecord.NemSzakkepz_Ig != null &&
                            m_NemkellSzakkepzesiRecord.NemSzakkepz_Ig < m_NemkellSzakkepzesiRecord.NemSzakkepz_Tol)
                    {
                        message = "Hibás időintervallum: Az intervallum kezdete nem lehet későbbi, mint az intervallum vége!";
                    }
                    break;

                case "NemSzakkepz_Ig":
                    // Ig is optional: if either date is null the comparison is skipped. Equal
                    // dates pass, since only a strict less-than is an error.
                    if (m_NemkellSzakkepzesiRecord.NemSzakkepz_Ig != null &&
                            m_NemkellSzakkepzesiRecord.NemSzakkepz_Tol != null &&
                            m_NemkellSzakkepzesiRecord.NemSzakkepz_Ig < m_NemkellSzakkepzesiRecord.NemSzakkepz_Tol)
                    {
                        message = "Hibás időintervallum: Az intervallum vége nem lehet korábbi, mint az intervallum kezdete!";
                    }
                    break;

                default:
                    break;        
            }
			return message;
		}

		public string Error
		{
			// No object-level error is reported; all messages are per property.
			get { return null; }
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
            // Closes with true without calling IsValid or storing anything itself.
            this.DialogResult = true;		
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
	}
}
