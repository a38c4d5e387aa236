/*
 * Lists FEOR code records in a grid bound to this control and lets the user sort, jump to a row by
 * typing, add, edit, delete and reload. The constructor stores the data provider and the tipus
 * value, then LoadDataToGrid fills m_Feors and exposes a sorted view of it as FeorRecords. When
 * tipus is 0 the control reads with GetAllFeor and deletes with FeorMuv; any other value uses
 * GetAllFeor93 and Feor93Muv. Adding and editing open a modal FeorPopup, and its Closed handler
 * either adds the new row or refreshes the view. The view's current item is the selection that
 * Torolheto, editing, deleting and reloading all read.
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
	public partial class wind_feor : UserControl, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Row wrappers behind the grid. LoadDataToGrid clears and refills this list, and the popup
		/// and delete handlers change it in place.
		/// </summary>
		private ObservableCollection<EditableFeorRecord> m_Feors;
		/// <summary>
		/// Sorted view over m_Feors. Its CurrentItem is the selected row. It stays null until the
		/// constructor's first LoadDataToGrid.
		/// </summary>
		private ICollectionView m_FeorsView = null;


		private berdataprovider dbclient = null;
		/// <summary>
		/// Static sort choices shared by every instance. Each Kod matches a case in SetOrder,
		/// KeresSzoveg and KeresTextBox_TextChanged.
		/// </summary>
		private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() {
			new KodTablaClass { Kod = (short)0, Nev = "Megnevezés"},
			new KodTablaClass { Kod = (short)1, Nev = "FEOR kód"}
		};
		/// <summary>
		/// Starts at 1, so the list is first sorted by FEOR code.
		/// </summary>
		private short m_Sorrend = 1;
		private string m_Keresett = string.Empty;

		/// <summary>
		/// Set once in the constructor. 0 selects the GetAllFeor/FeorMuv pair; any other value
		/// selects the Feor93 pair.
		/// </summary>
		private short m_tipus = 0;

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


                public wind_feor(berdataprovider DBClient,short tipus)
		{
			this.InitializeComponent();
			// Points the XAML bindings at this control's own properties.
			this.DataContext = this;

			dbclient = DBClient;
			m_tipus = tipus;

			m_Feors = new ObservableCollection<EditableFeorRecord>();

			// Passing null makes the first row current after loading.
			LoadDataToGrid(null);
		}

		// accessible collection that wraps full collection and provides
		// sorting, filtering and grouping functionality
		public ICollectionView FeorRecords
		{
			get { return m_FeorsView; }
			set
			{
				// VanFeor and Torolheto are raised as well, because both depend on the collection
				// and the view.
				m_FeorsView = value;

				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("FeorRecords"));
					PropertyChanged(this, new PropertyChangedEventArgs("VanFeor"));
					PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
				}
			}
		}


		/// <summary>
		/// Returns false for an empty list, so the UI can tell when there is nothing to show.
		/// </summary>
		public bool VanFeor
		{
			get
			{
				if (m_Feors == null)
					return false;

				return m_Feors.Count > 0;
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
		/// A row can be deleted only if it is current and its FeorHasznalt is not 1. For example, 0
		/// gives true and 1 gives false. An empty list or no current row gives false.
		/// </summary>
		public bool Torolheto
		{
			get
			{
				if (m_Feors == null)
					return false;

				if (m_Feors.Count > 0)
				{
					if (m_FeorsView.CurrentItem != null)
					{
						return (((EditableFeorRecord)m_FeorsView.CurrentItem).FeorHasznalt == (short)1) ? false : true;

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
				// Hint text that matches the sort column. Any value other than 0 or 1 gives an
				// empty string.
				switch (m_Sorrend)
				{
					case (short)0:
						return "Keresés a megnevezésére";
					case (short)1:
						return "Keresés a FEOR kódra";
				}

				return "";
			}
		}


		// Eseménykezelő
		private void UjFeorButton_Click(object sender, RoutedEventArgs e)
		{
			// A blank record goes in, and m_tipus is passed so the popup works with the same table
			// as the list.
			FeorPopup popup = new FeorPopup(dbclient, new EditableFeorRecord(dbclient),m_tipus);
			popup.Owner = Window.GetWindow(this);
			popup.WindowTitle = "Új FEOR kód";
			// FeorPopup_Closed reads this flag to choose between adding a row and refreshing the
			// view.
			popup.FeorRecord.UjFeor = true;

			// Kapcsolódunk a Closed eseményhez hogy érzékeljük, ha az ablak bezárult
			popup.Closed += FeorPopup_Closed;
			popup.ShowDialog();
		}

		// Eseménykezelő
		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			// Pop-up ablak példányosítása
			FeorPopup popup = new FeorPopup(dbclient, (EditableFeorRecord)m_FeorsView.CurrentItem,m_tipus);
			popup.Owner = Window.GetWindow(this);
			popup.WindowTitle = "FEOR kód módosítás";
			popup.FeorRecord.UjFeor = false;

			// Kapcsolódunk a Closed eseményhez hogy érzékeljük, ha az ablak bezárult
			popup.Closed += FeorPopup_Closed;
			popup.ShowDialog();
		}

		// Eseménykezelő
		private void FeorPopup_Closed(object sender, EventArgs e)
		{
			FeorPopup popup = sender as FeorPopup;
			if (popup != null)
			{
				// Lekapcsolódunk a Closed eseményről
				popup.Closed -= FeorPopup_Closed;

				// DialogResult is a nullable bool. Only an explicit true changes the list; false,
				// or closing with no result, leaves it as it was.
				if ((popup.DialogResult.HasValue) && (popup.DialogResult.Value))
				{

					if (popup.FeorRecord.UjFeor)
					{
						// The popup's Record is wrapped in a fresh EditableFeorRecord before it is
						// added to the list.
						EditableFeorRecord rec = new EditableFeorRecord(dbclient, popup.FeorRecord.Record);
						m_Feors.Add(rec);

						// Makes the new row current so it becomes the selection.
						FeorRecords.MoveCurrentTo(rec);

						if (PropertyChanged != null)
						{
							PropertyChanged(this, new PropertyChangedEventArgs("FeorRecords"));
							PropertyChanged(this, new PropertyChangedEventArgs("VanFeor"));
							PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
						}
					}
					else
					{
						// Re-sorts and redraws, so an edited value in the sort column moves the
						// row to its new place.
						FeorRecords.Refresh();
					}
				}
			}
		}

		// Eseménykezelő
		private void TorolButton_Click(object sender, RoutedEventArgs e)
		{
			if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
			{
				EditableFeorRecord rec = (EditableFeorRecord)m_FeorsView.CurrentItem;

				string ErrorString = string.Empty;

				bool ereddmegish = false;

				// Both branches pass 2 as the operation code for deletion. Only the record type
				// differs.
				if(m_tipus == 0) 
               { Feor08  torzsrec = rec.Record;
                    ereddmegish = dbclient.FeorMuv(torzsrec, 2, ref ErrorString);
               }
               else
               {

                    // Feor93Muv takes a Feor, so the three fields are copied over from the Feor08
                    // record.
                    Feor torzsrec = new Feor();

                    torzsrec.feor_kod = rec.Record.feor_kod;
                    torzsrec.feor_megnev = rec.Record.feor_megnev;
                    torzsrec.feor_haszn = rec.Record.feor_haszn;


                    ereddmegish = dbclient.Feor93Muv(torzsrec, 2, ref ErrorString);
               }




				// On failure the row stays and the provider's ErrorString is shown. On success the
				// row is removed only from the local list, with no reload.
				if (!ereddmegish)
					MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + ErrorString, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				else
				{
					m_Feors.Remove(rec);

					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("FeorRecords"));
						PropertyChanged(this, new PropertyChangedEventArgs("VanFeor"));
					}
				}
			}
		}

		// Eseménykezelő
		private void FeorListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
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
				switch (m_Sorrend)
				{
					case (short)0:
						// Walks the view in sorted order and stops at the first row whose name
						// starts with the typed text, ignoring case. Typing "ab" matches "Abc".
						// Math.Min only prevents Substring from going out of range; a field
						// shorter than the typed text can never match.
						foreach (EditableFeorRecord rec in FeorRecords)
							if (rec.FeorMegnev.Substring(0, Math.Min(szov.Length, rec.FeorMegnev.Length)).ToUpper() == szov.ToUpper())
							{
								FeorRecords.MoveCurrentTo(rec);
								// Depends on the grid's SelectedItem already following the view's
								// current item.
								FeorListDataGrid.ScrollIntoView(FeorListDataGrid.SelectedItem);
								break;
							}
						break;
					case (short)1:
						foreach (EditableFeorRecord rec in FeorRecords)
							if (rec.FeorKod.Substring(0, Math.Min(szov.Length, rec.FeorKod.Length)).ToUpper() == szov.ToUpper())
							{
								FeorRecords.MoveCurrentTo(rec);
								FeorListDataGrid.ScrollIntoView(FeorListDataGrid.SelectedItem);
								break;
							}
						break;
				}
			}
		}

		private void LoadDataToGrid(EditableFeorRecord aktrec)
		{
			// Clears first, so nothing in the list survives a reload. That is why aktrec is
			// matched by code below.
			m_Feors.Clear();
			// Both sources return Feor08 records.
			List<Feor08> feorek = new List<Feor08>();

			if (m_tipus == 0)
				feorek = dbclient.GetAllFeor();
			else

				feorek = dbclient.GetAllFeor93();


			foreach (Feor08 feor in feorek)
			{
				EditableFeorRecord rec = new EditableFeorRecord(dbclient, feor);
				m_Feors.Add(rec);
			}

			// Assigning through the property raises the FeorRecords, VanFeor and Torolheto
			// notifications.
			FeorRecords = CollectionViewSource.GetDefaultView(m_Feors);
			// The sort is applied and refreshed before the search below, so the view is enumerated
			// in sorted order.
			SetOrder();

			FeorRecords.Refresh();

			if (aktrec == null)
				FeorRecords.MoveCurrentToFirst();
			else
			{
				bool megvan = false;
				foreach (EditableFeorRecord rec in FeorRecords)
				{
					// aktrec is a wrapper from before the reload, so it is matched by FeorKod
					// rather than by reference.
					if (rec.FeorKod == aktrec.FeorKod)
					{
						FeorRecords.MoveCurrentTo(rec);
						megvan = true;
						break;
					}
				}

				// Falls back to the first row if the remembered code no longer exists.
				if (!megvan)
					FeorRecords.MoveCurrentToFirst();
			}
		}

		private void SetOrder()
		{
			// Replaces any sort with one ascending key. A value other than 0 or 1 leaves the
			// current sort unchanged.
			switch (m_Sorrend)
			{
				case (short)0:
					FeorRecords.SortDescriptions.Clear();
					FeorRecords.SortDescriptions.Add(new SortDescription("FeorMegnev", ListSortDirection.Ascending));
					break;
				case (short)1:
					FeorRecords.SortDescriptions.Clear();
					FeorRecords.SortDescriptions.Add(new SortDescription("FeorKod", ListSortDirection.Ascending));
					break;
			}
		}

		private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SetOrder();
		}

		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
			// Remembers the current row so the reload can reselect it by code. If no row is
			// current this is null, and the first row is selected.
			EditableFeorRecord rec = (EditableFeorRecord)m_FeorsView.CurrentItem;
			LoadDataToGrid(rec);
		}
	}
}
