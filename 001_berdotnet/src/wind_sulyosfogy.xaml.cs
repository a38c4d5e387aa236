/*
 * A WPF user control that lists one Dolgkod's SulyosFogy rows from a berdataprovider, wraps each
 * row in an EditableSulyosFogyRecord and exposes them through a collection view, with the control
 * itself as the binding source. The new, modify, delete, refresh, store and cancel handlers drive
 * the selected record through BeginEdit, EndEdit and CancelEdit, and call SulyosFogyMuv. After
 * each successful change they call LoadDataToGrid, which rebuilds the list and restores the
 * current row. A validation error counter feeds Tarolhat, and Alt key shortcuts raise the buttons'
 * Click events.
 */
namespace berdotnet
{
	#region Using Directives

	#region .NET Base Class Namespace Imports

	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.ComponentModel;
	using System.Collections.ObjectModel;
	using System.Windows.Input;

	#endregion .NET Base Class Namespace Imports

	#endregion Using Directives

	public partial class wind_sulyosfogy : UserControl, INotifyPropertyChanged
	{

		/// <summary>
		/// One collection instance is kept for the control's lifetime and is cleared and refilled
		/// on each load, so the default view taken from it stays the same object.
		/// </summary>
		private ObservableCollection<EditableSulyosFogyRecord> m_SulyosFogys;
		private ICollectionView m_SulyosFogysView = null;
		private int m_Dolgkod = 0;
		private berdataprovider dbclient = null;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised and lowered by Validation_Error; Tarolhat is true only while this is zero.
		/// </summary>
		private int m_ErrorCount = 0;

		public wind_sulyosfogy(berdataprovider DBClient, int Dolgkod)
		{
			InitializeComponent();
			// The control is its own DataContext, so bindings read the properties below and listen
			// to PropertyChanged.
			DataContext = this;
			dbclient = DBClient;
			m_SulyosFogys = new ObservableCollection<EditableSulyosFogyRecord>();
			m_Dolgkod = Dolgkod;
			LoadDataToGrid(Dolgkod, null);
		}

		#region "properties"

		public ICollectionView SulyosFogyRecords
		{
			get
			{
				return m_SulyosFogysView;
			}
			set
			{
				m_SulyosFogysView = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("SulyosFogyRecords"));
					// VanSulyosFogy has no setter and depends on the collection's count, so it is
					// announced here whenever the view is replaced after a reload.
					PropertyChanged(this, new PropertyChangedEventArgs("VanSulyosFogy"));
					PropertyChanged(this, new PropertyChangedEventArgs("SulyosFogyRecord"));
				}
			}

		}

		private EditableSulyosFogyRecord m_SulyosFogyRecord = null;
		public EditableSulyosFogyRecord SulyosFogyRecord
		{
			get
			{
				return m_SulyosFogyRecord;
			}
			set
			{
				// Reassigning the same reference raises no notification.
				if (m_SulyosFogyRecord == value) return;
				m_SulyosFogyRecord = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("SulyosFogyRecord"));
				}
			}
		}

		public bool VanSulyosFogy
		{
			get
			{
				if (m_SulyosFogys == null) return false;
				return m_SulyosFogys.Count > 0;
			}
		}

		public bool Tarolhat
		{
			get
			{
				return m_ErrorCount == 0;
			}
		}

		#endregion

		private void SulyosFogyDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// An empty view has no current item, and the cast then yields null.
			SulyosFogyRecord = (EditableSulyosFogyRecord)SulyosFogyRecords.CurrentItem;
		}

		private void UjSulyosFogyButton_Click(object sender, RoutedEventArgs e)
		{
			// The new record is created for the current Dolgkod but not added to the collection;
			// it only becomes the edit target until a store reloads the list.
			SulyosFogyRecord = new EditableSulyosFogyRecord(dbclient, m_Dolgkod);
			SulyosFogyRecord.UjSulyosFogy = true;
			SulyosFogyRecord.InEditMode = true;
			SulyosFogyRecord.BeginEdit();
		}

		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			if (SulyosFogyRecords.CurrentItem != null)
			{
				SulyosFogyRecord = (EditableSulyosFogyRecord)SulyosFogyRecords.CurrentItem;
				SulyosFogyRecord.UjSulyosFogy = false;
				SulyosFogyRecord.InEditMode = true;
				SulyosFogyRecord.BeginEdit();
			}
		}

		private void TorolButton_Click(object sender, RoutedEventArgs e)
		{
			if (SulyosFogyRecords.CurrentItem != null)
			{
				if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
				{
					EditableSulyosFogyRecord act = (EditableSulyosFogyRecord)m_SulyosFogysView.CurrentItem;
					string errmsg = string.Empty;
					// Passes 2 as the operation code, while the store handler passes MuvType
					// values.
					if (!dbclient.SulyosFogyMuv(act.Record, 2, ref errmsg))
					{
						MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errmsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
					} else
					{
						LoadDataToGrid(m_Dolgkod, null);
					}
				}
			}
		}

		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
			// Passing the current row lets the reload reselect it by its sfogy_tol value.
			EditableSulyosFogyRecord act = (EditableSulyosFogyRecord)m_SulyosFogysView.CurrentItem;
			LoadDataToGrid(m_Dolgkod, act);
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			string errmsg = string.Empty;
			// UjSulyosFogy picks the operation: set by the new button for an insert, cleared by
			// modify for an update.
			if (dbclient.SulyosFogyMuv(m_SulyosFogyRecord.Record, m_SulyosFogyRecord.UjSulyosFogy ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errmsg))
			{
				MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				// The edit is ended only after a successful save; on failure the record stays in
				// edit mode so the user can correct it.
				m_SulyosFogyRecord.InEditMode = false;
				m_SulyosFogyRecord.EndEdit();
				LoadDataToGrid(m_Dolgkod, m_SulyosFogyRecord);
			}
			else
			{
				MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errmsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			m_SulyosFogyRecord.InEditMode = false;
			m_SulyosFogyRecord.CancelEdit();
		}

		private void LoadDataToGrid(int Dolgkod, EditableSulyosFogyRecord aktrec)
		{
			m_SulyosFogys.Clear();
			List<SulyosFogy> sfogyrecs = dbclient.GetSulyosFogyForDolg(Dolgkod);
			foreach (SulyosFogy sfogyrec in sfogyrecs)
			{
				EditableSulyosFogyRecord newrec = new EditableSulyosFogyRecord(dbclient, sfogyrec);
				m_SulyosFogys.Add(newrec);
			}
			// For the same collection, GetDefaultView returns the same view, so this assignment
			// mainly raises the three notifications.
			SulyosFogyRecords = CollectionViewSource.GetDefaultView(m_SulyosFogys);
			SulyosFogyRecords.Refresh();
			if (aktrec == null) SulyosFogyRecords.MoveCurrentToFirst();
			else
			{
				bool Megvan = false;
				foreach (EditableSulyosFogyRecord rec in SulyosFogyRecords)
				{
					// Rows are matched only on sfogy_tol. If the kept row had sfogy_tol 5 and the
					// third reloaded row also has 5, the third becomes current. With duplicates,
					// the first match wins, and with no match the first row is used.
					if (rec.Record.sfogy_tol == aktrec.Record.sfogy_tol)
					{
						SulyosFogyRecords.MoveCurrentTo(rec);
						Megvan = true;
						break;
					}
				}
				if (!Megvan) SulyosFogyRecords.MoveCurrentToFirst();
			}
			if ((EditableSulyosFogyRecord)SulyosFogyRecords.CurrentItem != null)
			{
				SulyosFogyRecord = (EditableSulyosFogyRecord)SulyosFogyRecords.CurrentItem;
			}
			else
			{
				// With no rows, a blank record is assigned, so SulyosFogyRecord is not null for
				// the store and cancel handlers.
				SulyosFogyRecord = new EditableSulyosFogyRecord(dbclient, m_Dolgkod);
			}
		}

		private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// The modifiers must be exactly Alt, so Alt+Shift is ignored; while Alt is held, WPF
			// reports the letter in SystemKey rather than Key.
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				switch (e.SystemKey)
				{
					case Key.T:
						if (TarolButton.IsEnabled)
						{
							// The keyboard path also requires Tarolhat, so Alt+T does nothing
							// while validation errors are counted.
							if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
						}
						break;
					case Key.S:
						if (MegsemButton.IsEnabled)
						{
							MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, MegsemButton));
						}
						break;
					case Key.J:
						if (UjSulyosFogyButton.IsEnabled) UjSulyosFogyButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, UjSulyosFogyButton));
						break;
					case Key.M:
						if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, ModositButton));
						break;
					case Key.R:
						if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TorolButton));
						break;
				}
			}
		}

		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{
			// Event a hibák számának nyilvántartására
			if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}
	}
}
