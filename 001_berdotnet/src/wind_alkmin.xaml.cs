/*
 * A WPF UserControl that lists Alkmin records from berdataprovider in a sorted grid and supports
 * adding, modifying, deleting, refreshing and prefix search. LoadDataToGrid wraps every fetched
 * Alkmin in an EditableAlkminRecord and exposes the collection's default view. It sorts that view
 * by m_Sorrend and restores the current item. Add and modify open an AlkminPopup modally, and
 * AlkminPopup_Closed either appends the new record or refreshes the view once the dialog returns
 * true. Delete calls AlkminMuv and removes the entry only on success. The derived flags VanAlkmin
 * and Torolheto are re-announced by hand after each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Collections.ObjectModel;

namespace berdotnet
{
	/// <summary>
	/// Interaction logic for wind_alkmin.xaml
	/// </summary>
	public partial class wind_alkmin : UserControl, INotifyPropertyChanged
	{
		#region Adattagok
		/// <summary>
		/// Static list shared by every instance; Kod 0 matches sorting and searching by
		/// AlkminMegnev, Kod 1 by AlkminKod, as in SetOrder, KeresSzoveg and
		/// KeresTextBox_TextChanged.
		/// </summary>
		static private ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
		{
			new KodTablaClass(){Kod = 0,Nev="Megnevezés"},
			new KodTablaClass(){Kod = 1,Nev="Alkalmazás minőség kód"}
		};
		/// <summary>
		/// Backing list for the grid; AlkminRecords is its default view, so adding or removing here
		/// shows up in the grid.
		/// </summary>
		private ObservableCollection<EditableAlkminRecord> m_Alkmins;
		private ICollectionView m_AlkminsView = null;
		private berdataprovider dbclient = null;
		private short m_Sorrend = 0;
		private string m_Keresett = string.Empty;
		#endregion

		#region Propertyk
		public event PropertyChangedEventHandler PropertyChanged;

		public ICollectionView AlkminRecords
		{
			get { return m_AlkminsView; }
			// Besides the view itself, VanAlkmin and Torolheto are announced because both depend
			// on the list and its current item.
			set
			{
				m_AlkminsView = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("AlkminRecords"));
					PropertyChanged(this, new PropertyChangedEventArgs("VanAlkmin"));
					PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
				}
			}
		}

		public Visibility Minovels
		{
			get
			{
				return prgvar.IsMinovels ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public bool VanAlkmin
		{
			get
			{
				if (m_Alkmins == null) return false;
				else
					return m_Alkmins.Count > 0;
			}
		}

		/// <summary>
		/// True only when the list is non-empty, a current item exists and its AlkminHasznalt is
		/// not 1. For example, a current record with AlkminHasznalt 1 gives false, while one with 0
		/// gives true.
		/// </summary>
		public bool Torolheto
		{
			get
			{
				if (m_Alkmins == null) return false;
				else
				{
					if (m_Alkmins.Count > 0)
					{
						if (m_AlkminsView.CurrentItem != null)
						{
							if (((EditableAlkminRecord)m_AlkminsView.CurrentItem).AlkminHasznalt == 1) return false;
							else return true;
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
		}

		public short Sorrend
		{
			get { return m_Sorrend; }
			// Announces KeresSzoveg because the hint depends on m_Sorrend; the setter does not
			// re-sort, which is left to sorrendCombo_SelectionChanged.
			set
			{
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
			get
			{ return m_Keresett; }
			set
			{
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
				// Any value other than 0 or 1 yields an empty hint.
				switch (m_Sorrend)
				{
					case 0:
						return "Keresés az alkalmazás minőség megnevezésére";
					case 1:
						return "Keresés az alkkalmazás minőség kódra";
				}
				return "";
			}
		}
		#endregion

		#region Konstruktor
		public wind_alkmin(berdataprovider DBClient)
		{
			this.InitializeComponent();
			this.DataContext = this;
			dbclient = DBClient;
			// Must exist before LoadDataToGrid, which clears and refills it.
			m_Alkmins = new ObservableCollection<EditableAlkminRecord>();
			LoadDataToGrid(null);
		}
		#endregion

		#region Metódusok
		/// <summary>
		/// Reloads everything from the provider. aktrec is matched by AlkminKod rather than by
		/// reference because reloading creates new wrapper objects. With a null aktrec or no match,
		/// the first item becomes current.
		/// </summary>
		private void LoadDataToGrid(EditableAlkminRecord aktrec)
		{
			m_Alkmins.Clear();
			List<Alkmin> lista = dbclient.GetAllAlkmin();
			foreach (Alkmin lis in lista)
			{
				EditableAlkminRecord elist = new EditableAlkminRecord(dbclient,lis);
				m_Alkmins.Add(elist);
			}
			// Setting the view through the property raises notifications for the grid and the
			// derived flags.
			AlkminRecords = CollectionViewSource.GetDefaultView(m_Alkmins);
			SetOrder();
			AlkminRecords.Refresh();
			if(aktrec == null)AlkminRecords.MoveCurrentToFirst();
			else
			{
				bool talalt = false;
				// Walks the view, so the first match in sorted order becomes current.
				foreach (EditableAlkminRecord lis in AlkminRecords)
				{
					if (lis.AlkminKod == aktrec.AlkminKod)
					{
						AlkminRecords.MoveCurrentTo(lis);
						talalt = true;
						break;
					}
				}
				if (!talalt) AlkminRecords.MoveCurrentToFirst();
			}
		}

		private void SetOrder()
		{
			// Values other than 0 or 1 leave the existing sort descriptions in place.
			switch (m_Sorrend)
			{
				case 0:
					AlkminRecords.SortDescriptions.Clear();
					AlkminRecords.SortDescriptions.Add(new SortDescription("AlkminMegnev", ListSortDirection.Ascending));
					break;
				case 1:
					AlkminRecords.SortDescriptions.Clear();
					AlkminRecords.SortDescriptions.Add(new SortDescription("AlkminKod", ListSortDirection.Ascending));
					break;
			}
		}
		#endregion

		#region Eseménykezelők
		private void AlkminListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
		}

		private void UjAlkminButton_Click(object sender, RoutedEventArgs e)
		{
			// The popup gets a fresh record marked UjAlkmin, so the closed handler treats a
			// successful result as an insertion.
			AlkminPopup wind = new AlkminPopup(dbclient, new EditableAlkminRecord(dbclient));
			wind.Owner = Window.GetWindow(this);
			wind.WindowTitle = "Új alkalmazás minőség";
			wind.AlkminRecord.UjAlkmin = true;
			wind.Closed += new EventHandler(AlkminPopup_Closed);
			wind.ShowDialog();
		}

		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			if (m_AlkminsView.CurrentItem != null)
			{
				// The popup edits the very wrapper held in the list, so after a successful change
				// a Refresh is enough to re-sort.
				AlkminPopup wind = new AlkminPopup(dbclient, (EditableAlkminRecord)m_AlkminsView.CurrentItem);
				wind.Owner = Window.GetWindow(this);
				wind.WindowTitle = "Alkalmazás minőség módosítás";
				wind.AlkminRecord.UjAlkmin = false;
				wind.Closed += new EventHandler(AlkminPopup_Closed);
				wind.ShowDialog();
			}
		}

		private void AlkminPopup_Closed(object sender, EventArgs e)
		{
			AlkminPopup ablak = sender as AlkminPopup;
			if (ablak != null)
			{
				// Unsubscribes because each popup instance is shown only once.
				ablak.Closed -= AlkminPopup_Closed;
				if (ablak.DialogResult.HasValue && ablak.DialogResult.Value == true)
				{
					if (ablak.AlkminRecord.UjAlkmin)
					{
						// The list gets a new wrapper around the popup's Record, not the popup's
						// own wrapper object.
						EditableAlkminRecord rec = new EditableAlkminRecord(dbclient,ablak.AlkminRecord.Record);
						m_Alkmins.Add(rec);
						AlkminRecords.MoveCurrentTo(rec);
						if (PropertyChanged != null)
						{
							PropertyChanged(this, new PropertyChangedEventArgs("AlkminRecords"));
							PropertyChanged(this, new PropertyChangedEventArgs("VanAlkmin"));
							PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
						}
					}
					else
					{
						AlkminRecords.Refresh();
					}
				}
			}
		}

		private void TorolButton_Click(object sender, RoutedEventArgs e)
		{
			if (m_AlkminsView.CurrentItem != null)
			{
				if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
				{
					EditableAlkminRecord selected = (EditableAlkminRecord)m_AlkminsView.CurrentItem;
					string hibaszoveg = string.Empty;
					// Operation code 2 is used for deletion; on failure the list is left unchanged
					// and the provider's error text is shown.
					if (!dbclient.AlkminMuv(selected.Record, 2, ref hibaszoveg))
					{
						MessageBox.Show("Hiba történt törlés közben!" + System.Environment.NewLine + hibaszoveg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
					}
					else
					{
						m_Alkmins.Remove(selected);
						if (PropertyChanged != null)
						{
							PropertyChanged(this, new PropertyChangedEventArgs("AlkminRecords"));
							PropertyChanged(this, new PropertyChangedEventArgs("VanAlkmin"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Case-insensitive prefix search in view order on the field selected by m_Sorrend. Typing
		/// "ab" against "Abc" compares "AB" with "AB" and selects it. Against a shorter field "A"
		/// the comparison is "A" versus "AB" and fails. Empty text leaves the selection unchanged.
		/// </summary>
		private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			string keresettszoveg = (sender as TextBox).Text;
			if (keresettszoveg != "")
			{
				switch (m_Sorrend)
				{
					case 0:
						foreach (EditableAlkminRecord lis in AlkminRecords)
						{
							if (lis.AlkminMegnev.Substring(0, Math.Min(keresettszoveg.Length, lis.AlkminMegnev.Length)).ToUpper() == keresettszoveg.ToUpper())
							{
								AlkminRecords.MoveCurrentTo(lis);
								AlkminListDataGrid.ScrollIntoView(AlkminListDataGrid.SelectedItem);
								break;
							}
						}
						break;
					case 1:
						foreach (EditableAlkminRecord lis in AlkminRecords)
						{
							if (lis.AlkminKod.Substring(0, Math.Min(keresettszoveg.Length, lis.AlkminKod.Length)).ToUpper() == keresettszoveg.ToUpper())
							{
								AlkminRecords.MoveCurrentTo(lis);
								AlkminListDataGrid.ScrollIntoView(AlkminListDataGrid.SelectedItem);
								break;
							}
						}
						break;
				}
			}
		}

		private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Re-applies sorting with whatever value m_Sorrend holds when the combo selection
			// changes.
			SetOrder();
		}

		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
			// Captures the current item before the reload so LoadDataToGrid can select the same
			// code again.
			EditableAlkminRecord akt = (EditableAlkminRecord)m_AlkminsView.CurrentItem;
			LoadDataToGrid(akt);
		}
		#endregion
	}
}
