/*
 * Asks for an email address in a modal dialog that binds to itself and reports errors through
 * IDataErrorInfo. The indexer passes the property name to the private IsValid, which returns an
 * error message or null. The public IsValid applies the same check to Email. Both buttons only set
 * DialogResult; the caller reads Email afterwards.
 */
using System.Windows;
using System.ComponentModel;
using System;
using System.Windows.Controls;

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for EmailBekerPopup.xaml
	/// </summary>
	public partial class EmailBekerPopup : Window, INotifyPropertyChanged, IDataErrorInfo
	{
		private string m_WindowTitle = "";
		private int m_ErrorCount = 0;
		private string m_Email = string.Empty;

		public event PropertyChangedEventHandler PropertyChanged;

		public EmailBekerPopup()
		{
			this.InitializeComponent();
			this.DataContext = this;
			this.m_Email = string.Empty;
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

		public string Email
		{
			get { return this.m_Email; }
			set
			{
				// Returning early on an unchanged value avoids raising PropertyChanged, and the
				// revalidation it triggers, when nothing changed.
				if (this.m_Email == value) return;
				this.m_Email = value;
				if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("Email"));
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.MouseLeftButtonDown += delegate { DragMove(); };
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			if (e.Action == ValidationErrorEventAction.Added) this.m_ErrorCount++; else this.m_ErrorCount--;
			if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}

		#region IDataErrorInfo Members

		public string this[string propertyName]
		{
			// WPF queries this indexer for each bound property. A null or empty result means the
			// property has no error.
			get { return IsValid(propertyName); }
		}

		public bool IsValid()
		{
			// Ha van bármilyen hibaüzenet, akkor nem valid
			return string.IsNullOrEmpty(IsValid("Email"));
		}

		private string IsValid(string propertyName)
		{
			string result = null;
			switch (propertyName)
			{
				// Checks run in order and the first failure wins. For example, a value of three
				// spaces gets the required-field message, and strproc.IsEmailValid is never
				// called.
				case "Email":
					if (string.IsNullOrWhiteSpace(Email))
					{
						result = "A címzett email címét kötelező megadni!";
						break;
					}
					if (strproc.IsEmailValid(this.Email) == false)
					{
						result = "Hibás email cím!";
						break;
					}
					break;
				default:
					break;
			}
			return result;
		}

		public string Error
		{

			// No object-level error is reported. All validation is per property, through the
			// indexer.
			get { return null; }

		}

		#endregion
	}
}
