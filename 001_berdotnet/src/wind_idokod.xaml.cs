/*
 * Lists lost-time code records in a grid bound to this control and lets the user sort, jump to a
 * row by typing, add, edit, delete and reload. The constructor stores the data provider, then
 * LoadDataToGrid fills m_Idokods from GetAllIdokod and exposes a sorted view of it as
 * IdokodRecords. Three sort and search columns are offered: name, code and OEP identifier. Adding
 * and editing open a modal IdokodPopup, and its Closed handler either adds the new row or
 * refreshes the view. Deleting goes through IdokodMuv and removes the row locally on success. The
 * view's current item is the selection that Torolheto, editing, deleting and reloading all read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

using System.Windows.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;


namespace berdotnet
{
	public partial class wind_idokod : UserControl, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Row wrappers behind the grid. LoadDataToGrid clears and refills this list, and the popup
		/// and delete handlers change it in place.
		/// </summary>
		private ObservableCollection<EditableIdokodRecord> m_Idokods;
		/// <summary>
		/// Sorted view over m_Idokods. Its CurrentItem is the selected row. It stays null until the
		/// constructor's first LoadDataToGrid.
		/// </summary>
		private ICollectionView m_IdokodsView = null;


		private berdataprovider dbclient = null;
		/// <summary>
		/// Static sort choices shared by every instance. Each Kod (0, 1, 2) matches a case in
		/// SetOrder, KeresSzoveg and KeresTextBox_TextChanged.
		/// </summary>
		private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() {
			new KodTablaClass { Kod = (short)0, Nev = "Megnevezés"},
			new KodTablaClass { Kod = (short)1, Nev = "Kiesőidő kód"},
			new KodTablaClass { Kod = (short)2, Nev = "OEP azonosító"}
		};
		/// <summary>
		/// Starts at 1, so the list is first sorted by lost-time code.
		/// </summary>
		private short m_Sorrend = 1;
		private string m_Keresett = string.Empty;

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


		public wind_idokod(berdataprovider DBClient)
		{
			this.InitializeComponent();
			// Points the XAML bindings at this control's own properties.
			this.DataContext = this;

			dbclient = DBClient;

			m_Idokods = new ObservableCollection<EditableIdokodRecord>();

			// Passing null makes the first row current after loading.
			LoadDataToGrid(null);
		}

		// accessible collection that wraps full collection and provides
		// sorting, filtering and grouping functionality
		public ICollectionView IdokodRecords
		{
			get { return m_IdokodsView; }
			set
			{
				// VanIdokod and Torolheto are raised as well, because both depend on the
				// collection and the view.
				m_IdokodsView = value;

				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("IdokodRecords"));
					PropertyChanged(this, new PropertyChangedEventArgs("VanIdokod"));
					PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
				}
			}
		}


		/// <summary>
		/// Returns false for an empty list, so the UI can tell when there is nothing to show.
		/// </summary>
		public bool VanIdokod
		{
			get
			{
				if (m_Idokods == null)
					return false;

				return m_Idokods.Count > 0;
			}
		}

		public Visibility Minovels
		{
			get
			{
				// Collapsed rather than hidden, so the element takes no layout space when
				// prgvar.IsMinovels is false.
				if (prgvar.IsMinovels)
					return Visibility.Visible;
				else
					return Visibility.Collapsed;
			}
		}

		/// <summary>
		/// A row can be deleted only if it is current and its IdoHasznalt is not 1. For example, 0
		/// gives true and 1 gives false. An empty list or no current row gives false.
		/// </summary>
		public bool Torolheto
		{
			get
			{
				if (m_Idokods == null)
					return false;

				if (m_Idokods.Count > 0)
				{
					if (m_IdokodsView.CurrentItem != null)
					{
						return (((EditableIdokodRecord)m_IdokodsView.CurrentItem).IdoHasznalt == (short)1) ? false : true;

					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
		}

	
		public short Sorrend
		{
			get { return m_Sorrend; }
			set
			{
				// This setter only stores the value and notifies. The re-sort happens in
				// sorrendCombo_SelectionChanged, and raising KeresSzoveg updates the search hint.
				m_Sorrend = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
					PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
				}
			}
		}

		public ObservableCollection<KodTablaClass> Sorrendek
		{
			get { return m_Sorrendek; }
		}

		public string Keresett
		{
			get { return m_Keresett; }
			set
			{
				// Only stored and announced. The jump search reads the TextBox text directly, not
				// this field.
				m_Keresett = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
				}
			}
		}

		public string KeresSzoveg
		{
			get
			{
				// Hint text that matches the sort column. Any value other than 0, 1 or 2 gives an
				// empty string.
				switch (m_Sorrend)
				{
					case (short)0:
						return "Keresés a megnevezésére";
					case (short)1:
						return "Keresés a kiesőidőp kódra";
					case (short)2:
						return "Keresés az OEP azonosítóra";

				}

				return "";
			}
		}


		// Eseménykezelő
		private void UjIdokodButton_Click(object sender, RoutedEventArgs e)
		{
			// Pop-up ablak példányosítása
			IdokodPopup popup = new IdokodPopup(dbclient, new EditableIdokodRecord(dbclient));
			popup.Owner = Window.GetWindow(this);
			popup.WindowTitle = "Új kiesőidő kód";
			// IdokodPopup_Closed reads this flag to choose between adding a row and refreshing the
			// view.
			popup.IdokodRecord.UjIdokod = true;

			// Kapcsolódunk a Closed eseményhez hogy érzékeljük, ha az ablak bezárult
			popup.Closed += IdokodPopup_Closed;
			popup.ShowDialog();
		}

		// Eseménykezelő
		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			// Pop-up ablak példányosítása
			IdokodPopup popup = new IdokodPopup(dbclient, (EditableIdokodRecord)m_IdokodsView.CurrentItem);
			popup.Owner = Window.GetWindow(this);
			popup.WindowTitle = "Kiesőidő kód módosítás";
			popup.IdokodRecord.UjIdokod = false;

			// Kapcsolódunk a Closed eseményhez hogy érzékeljük, ha az ablak bezárult
			popup.Closed += IdokodPopup_Closed;
			popup.ShowDialog();
		}

		// Eseménykezelő
		private void IdokodPopup_Closed(object sender, EventArgs e)
		{
			IdokodPopup popup = sender as IdokodPopup;
			if (popup != null)
			{
				// Lekapcsolódunk a Closed eseményről
				popup.Closed -= IdokodPopup_Closed;

				// DialogResult is a nullable bool. Only an explicit true changes the list; false,
				// or closing with no result, leaves it as it was.
				if ((popup.DialogResult.HasValue) && (popup.DialogResult.Value))
				{

					if (popup.IdokodRecord.UjIdokod)
					{
						// The popup's Record is wrapped in a fresh EditableIdokodRecord before it
						// is added to the list.
						EditableIdokodRecord rec = new EditableIdokodRecord(dbclient, popup.IdokodRecord.Record);
						m_Idokods.Add(rec);

						// Makes the new row current so it becomes the selection.
						IdokodRecords.MoveCurrentTo(rec);

						if (PropertyChanged != null)
						{
							PropertyChanged(this, new PropertyChangedEventArgs("IdokodRecords"));
							PropertyChanged(this, new PropertyChangedEventArgs("VanIdokod"));
							PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
						}
					}
					else
					{
						// Re-sorts and redraws, so an edited value in the sort column moves the
						// row to its new place.
						IdokodRecords.Refresh();
					}
				}
			}
		}

		// Eseménykezelő
		private void TorolButton_Click(object sender, RoutedEventArgs e)
		{
			if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
			{
				EditableIdokodRecord rec = (EditableIdokodRecord)m_IdokodsView.CurrentItem;

				string ErrorString = string.Empty;

				// 2 is the operation code passed for deletion. The wrapper's underlying Record is
				// sent unchanged.
				bool ereddmegish = dbclient.IdokodMuv(rec.Record, 2, ref ErrorString);
				// On failure the row stays and the provider's ErrorString is shown. On success the
				// row is removed only from the local list, with no reload.
				if (!ereddmegish)
					MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + ErrorString, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				else
				{
					m_Idokods.Remove(rec);

					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("IdokodRecords"));
						PropertyChanged(this, new PropertyChangedEventArgs("VanIdokod"));
					}
				}
			}
		}

		// Eseménykezelő
		private void IdokodListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Raises Torolheto after every selection change, so the delete control tracks the row
			// that is now current.
			PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
		}

		// Eseménykezelő

		private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			string szov = (sender as TextBox).Text;
			// Moves the current row to the first match instead of filtering. Empty text leaves the
			// selection as it is.
			if (szov != "")
			{
				// The field compared follows the sort column: 0 is the name, 1 the code and 2 the
				// OEP identifier. Any other value searches nothing.
				switch (m_Sorrend)
				{
					case (short)0:
						// Walks the view in sorted order and stops at the first prefix match,
						// ignoring case. Typing "ab" matches "Abc". Math.Min only prevents
						// Substring from going out of range; a field shorter than the typed text
						// can never match.
						foreach (EditableIdokodRecord rec in IdokodRecords)
							if (rec.IdoMegnev.Substring(0, Math.Min(szov.Length, rec.IdoMegnev.Length)).ToUpper() == szov.ToUpper())
							{
								IdokodRecords.MoveCurrentTo(rec);
								// Depends on the grid's SelectedItem already following the view's
								// current item.
								IdokodListDataGrid.ScrollIntoView(IdokodListDataGrid.SelectedItem);
								break;
							}
						break;
					case (short)1:
						foreach (EditableIdokodRecord rec in IdokodRecords)
							if (rec.IdoKod.Substring(0, Math.Min(szov.Length, rec.IdoKod.Length)).ToUpper() == szov.ToUpper())
							{
								IdokodRecords.MoveCurrentTo(rec);
								IdokodListDataGrid.ScrollIntoView(IdokodListDataGrid.SelectedItem);
								break;
							}
						break;
					case (short)2:
						foreach (EditableIdokodRecord rec in IdokodRecords)
							if (rec.IdoOep.Substring(0, Math.Min(szov.Length, rec.IdoOep.Length)).ToUpper() == szov.ToUpper())
							{
								IdokodRecords.MoveCurrentTo(rec);
								IdokodListDataGrid.ScrollIntoView(IdokodListDataGrid.SelectedItem);
								break;
							}
						break;
				}
			}
		}

		private void LoadDataToGrid(EditableIdokodRecord aktrec)
		{
			// Clears first, so nothing in the list survives a reload. That is why aktrec is
			// matched by code below.
			m_Idokods.Clear();
			List<Idokod> idoszolgro = dbclient.GetAllIdokod();
			foreach (Idokod idokiesesszol in idoszolgro)
			{
				EditableIdokodRecord rec = new EditableIdokodRecord(dbclient, idokiesesszol);
				m_Idokods.Add(rec);
			}

			// Assigning through the property raises the IdokodRecords, VanIdokod and Torolheto
			// notifications.
			IdokodRecords = CollectionViewSource.GetDefaultView(m_Idokods);
			// The sort is applied and refreshed before the search below, so the view is enumerated
			// in sorted order.
			SetOrder();

			IdokodRecords.Refresh();

			if (aktrec == null)
				IdokodRecords.MoveCurrentToFirst();
			else
			{
				bool megvan = false;
				foreach (EditableIdokodRecord rec in IdokodRecords)
				{
					// aktrec is a wrapper from before the reload, so it is matched by IdoKod
					// rather than by reference.
					if (rec.IdoKod == aktrec.IdoKod)
					{
						IdokodRecords.MoveCurrentTo(rec);
						megvan = true;
						break;
					}
				}

				// Falls back to the first row if the remembered code no longer exists.
				if (!megvan)
					IdokodRecords.MoveCurrentToFirst();
			}
		}

		private void SetOrder()
		{
			// Replaces any sort with one ascending key. A value outside 0 to 2 leaves the current
			// sort unchanged.
			switch (m_Sorrend)
			{
				case (short)0:
					IdokodRecords.SortDescriptions.Clear();
					IdokodRecords.SortDescriptions.Add(new SortDescription("IdoMegnev", ListSortDirection.Ascending));
					break;
				case (short)1:
					IdokodRecords.SortDescriptions.Clear();
					IdokodRecords.SortDescriptions.Add(new SortDescription("IdoKod", ListSortDirection.Ascending));
					break;
				case (short)2:
					IdokodRecords.SortDescriptions.Clear();
					IdokodRecords.SortDescriptions.Add(new SortDescription("IdoOep", ListSortDirection.Ascending));
					break;
			}
		}


		private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Re-sorts the existing view by m_Sorrend without reloading data.
			SetOrder();
		}

		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
			// Remembers the current row so the reload can reselect it by code. If no row is
			// current this is null, and the first row is selected.
			EditableIdokodRecord rec = (EditableIdokodRecord)m_IdokodsView.CurrentItem;
			LoadDataToGrid(rec);
		}
	}
}
