/*
 * A WPF user control that lists the records returned by dbclient.GetBnyiltkForDolg for one Dolgkod
 * and edits them one at a time. LoadDataToGrid refills the ObservableCollection, publishes its
 * default view through NyilatkRecords and sets NyilatkRecord as the record being shown or edited.
 * The new, modify, save, cancel and delete handlers drive that record's InEditMode and BeginEdit,
 * EndEdit or CancelEdit. Save and delete go through BnyilatkMuv and then reload. Validation errors
 * are counted into m_ErrorCount, which gates Tarolhat, and Alt shortcuts raise the same button
 * clicks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for wind_bnyilatk.xaml
	/// </summary>
	public partial class wind_bnyilatk : UserControl, INotifyPropertyChanged
	{

		/// <summary>
		/// Cleared and refilled in place, never replaced, so CollectionViewSource.GetDefaultView
		/// returns the same view object on every reload.
		/// </summary>
		private ObservableCollection<EditableBnyilatkRecord> m_Nyilatks;
		private ICollectionView m_NyilatksView = null;

		private int m_Dolgkod = 0;
		private berdataprovider dbclient = null;

		/// <summary>
		/// Number of validation errors currently reported by the bound controls. It goes up on
		/// Added and down otherwise, so Tarolhat is true only at zero.
		/// </summary>
		private int m_ErrorCount = 0;

		private EditableBnyilatkRecord m_NyilatkRecord = null;

		public wind_bnyilatk(berdataprovider DBClient, int Dolgkod)
		{
			InitializeComponent();
			// Binding to itself lets the XAML reach NyilatkRecords, NyilatkRecord, VanNyilatk and
			// Tarolhat directly.
			this.DataContext = this;

			dbclient = DBClient;
			m_Nyilatks = new ObservableCollection<EditableBnyilatkRecord>();

			m_Dolgkod = Dolgkod;
			LoadDataToGrid(Dolgkod, null);
		}

		public event PropertyChangedEventHandler PropertyChanged;


		public ICollectionView NyilatkRecords
		{
			get { return m_NyilatksView; }
			set
			{
				m_NyilatksView = value;
				// Signal that the ICV property has been changed.
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("NyilatkRecords"));
					// VanNyilatk and NyilatkRecord have no notification of their own when the list
					// changes, so they are announced here whenever the view is reassigned.
					PropertyChanged(this, new PropertyChangedEventArgs("VanNyilatk"));
					PropertyChanged(this, new PropertyChangedEventArgs("NyilatkRecord"));
				}
			}
		}

		public EditableBnyilatkRecord NyilatkRecord
		{
			get { return m_NyilatkRecord; }
			set
			{
				m_NyilatkRecord = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("NyilatkRecord"));
				}
			}
		}

		public bool VanNyilatk
		{
			get
			{
				if (m_Nyilatks == null) return false;
				else return (m_Nyilatks.Count > 0);
			}
		}

		public bool Tarolhat
		{
			get
			{
				return m_ErrorCount == 0;
			}
		}


		/// <summary>
		/// After refilling, it selects the first record whose dolg_kod equals aktrec's, or the
		/// first record when aktrec is null or unmatched.
		/// </summary>
		private void LoadDataToGrid(int Dolgkod, EditableBnyilatkRecord aktrec)
		{
			m_Nyilatks.Clear();
			List<bnyilatk> bnyilatkok = dbclient.GetBnyiltkForDolg(Dolgkod);

			foreach (bnyilatk nyi in bnyilatkok)
			{
				EditableBnyilatkRecord er = new EditableBnyilatkRecord(dbclient, nyi);
				m_Nyilatks.Add(er);
			}

			NyilatkRecords = CollectionViewSource.GetDefaultView(m_Nyilatks);
			NyilatkRecords.Refresh();
			if (aktrec == null) NyilatkRecords.MoveCurrentToFirst();
			else
			{
				bool bFound = false;
				foreach (EditableBnyilatkRecord rec in NyilatkRecords)
				{
					if (rec.Record.dolg_kod == aktrec.Record.dolg_kod)
					{
						NyilatkRecords.MoveCurrentTo(rec);
						bFound = true;
						break;
					}
				}
				if (!bFound) NyilatkRecords.MoveCurrentToFirst();
			}
			// An empty list leaves CurrentItem null, so a fresh record for m_Dolgkod is set
			// instead. NyilatkRecord is therefore never null after a load.
			if ((EditableBnyilatkRecord)NyilatkRecords.CurrentItem != null)
			{
				NyilatkRecord = (EditableBnyilatkRecord)NyilatkRecords.CurrentItem;
			}
			else
			{
				NyilatkRecord = new EditableBnyilatkRecord(dbclient, m_Dolgkod);
			}

		}

		private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
		{
			if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added) m_ErrorCount++;
			else m_ErrorCount--;
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}

		private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// The check requires exactly Alt, so Alt+Shift+T does not match. With Alt held, WPF
			// reports the letter in SystemKey rather than Key.
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				switch (e.SystemKey)
				{
					case Key.T:
						// Alt+T checks Tarolhat and the button's IsEnabled, so like the button style it
						// also requires edit mode.
						if (Tarolhat && TarolButton.IsEnabled) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						break;
					case Key.S:
						if (MegsemButton.IsEnabled)
						{
							MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
						}
						break;
					case Key.J:
						if (UjNyilatkButton.IsEnabled) UjNyilatkButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjNyilatkButton));
						break;
					case Key.M:
						if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
						break;
					case Key.R:
						if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
						break;
				}
			}
		}

		private void NyilatkDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (NyilatkRecords.CurrentItem != null) NyilatkRecord = (EditableBnyilatkRecord)NyilatkRecords.CurrentItem;
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			string err_msg = string.Empty;
			// UjNyilatk chooses MuvType.Rogzites for a record made by the new button and
			// MuvType.Modositas otherwise. On failure the provider's err_msg is shown.
			if (dbclient.BnyilatkMuv(m_NyilatkRecord.Record, m_NyilatkRecord.UjNyilatk ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref err_msg))
			{
				MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
				m_NyilatkRecord.InEditMode = false;
				m_NyilatkRecord.EndEdit();
				// Passing the saved record asks the reload to reselect it instead of jumping to
				// the first row.
				LoadDataToGrid(m_Dolgkod, m_NyilatkRecord);
			}
			else
			{
				MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + err_msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

			}
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			m_NyilatkRecord.InEditMode = false;
			m_NyilatkRecord.CancelEdit();
			// Re-running the selection handler points NyilatkRecord back at the grid's current
			// item, which drops a new, unsaved record. With an empty view, the cancelled record
			// stays in place.
			NyilatkDataGrid_SelectionChanged(null, null);
		}

		private void UjNyilatkButton_Click(object sender, RoutedEventArgs e)
		{
			// The new record is not added to m_Nyilatks. It only reaches the grid after a
			// successful save and reload.
			NyilatkRecord = new EditableBnyilatkRecord(dbclient, m_Dolgkod);
			NyilatkRecord.UjNyilatk = true;
			NyilatkRecord.InEditMode = true;
			NyilatkRecord.BeginEdit();
			NyilatkRecord.IsValid();
		}

		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			if (NyilatkRecords.CurrentItem != null)
			{
				NyilatkRecord = (EditableBnyilatkRecord)NyilatkRecords.CurrentItem;
				NyilatkRecord.UjNyilatk = false;
				NyilatkRecord.InEditMode = true;
				NyilatkRecord.BeginEdit();
			}
		}

		private void TorolButton_Click(object sender, RoutedEventArgs e)
		{
			if (NyilatkRecords.CurrentItem != null)
			{
				if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
				{
					// m_NyilatksView is the same object as NyilatkRecords, so this is the row
					// checked just above.
					EditableBnyilatkRecord jrec = (EditableBnyilatkRecord)m_NyilatksView.CurrentItem;
					string err_msg = string.Empty;
					if (!dbclient.BnyilatkMuv(jrec.Record, 2, ref err_msg))
					{
						MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + err_msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

					}
					else
					{
						// Reloading with null selects the first remaining record, or a fresh one
						// if none remain.
						LoadDataToGrid(m_Dolgkod, null);
					}
				}
			}
		}


	}
}
