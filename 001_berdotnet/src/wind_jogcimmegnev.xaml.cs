/*
 * A WPF user control that lists the records returned by dbclient.GetAllJogcim for period m_Ev,
 * wrapped as EditableJogcimRecord, through a sortable and filterable view that XAML binds to via
 * DataContext = this. The constructor loads ipar first, because LoadDataToGrid copies each
 * matching JogcimNevValt's JogmegnevInfo onto the records. Typing in the search box moves the
 * current item to the first prefix match under the active sort. The selection handler restores the
 * previous row's Megjelenites styling and highlights the new one. The modify and reset buttons
 * change a record's name and keep ipar.ValtozottJogcimek in step, writing ipar back through
 * dbclient.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace berdotnet
{
	public partial class wind_jogcimmegnev : UserControl, INotifyPropertyChanged
	{
		#region Constructor

		/// <summary>
		/// The order matters here. dbclient must be set before the placeholder record and ipar are
		/// created, and m_Jogcims and ipar must exist before LoadDataToGrid clears the collection
		/// and reads ipar.ValtozottJogcimek.
		/// </summary>
		public wind_jogcimmegnev(berdataprovider DBClient)
		{
			InitializeComponent();
			this.DataContext = this;
			dbclient = DBClient;
			m_Jogcims = new ObservableCollection<EditableJogcimRecord>();
			// Starts non-null, so the first SelectionChanged already runs the restore loop. That
			// loop restores a row only if some record's JogcimKod equals this placeholder's.
			m_ElozoKivalJogcim = new EditableJogcimRecord(dbclient);
			ipar = dbclient.GetFrissitDatFromIdoszak(m_Ev);
			LoadDataToGrid(null);
		}

		#endregion


		#region Property

		public event PropertyChangedEventHandler PropertyChanged;
		private ObservableCollection<EditableJogcimRecord> m_Jogcims = null;
		private ICollectionView m_JogcimsView = null;
		private berdataprovider dbclient = null;
		private short m_Sorrend = 0;
		/// <summary>
		/// Shared by every instance. The Kod values 0, 1 and 2 are the m_Sorrend cases handled by
		/// SetOrder and KeresSzoveg.
		/// </summary>
		private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() { new KodTablaClass() { Kod = 0, Nev = "Rögzítési sorrend" },
																													 new KodTablaClass() { Kod = 1, Nev = "Jogcímkód" },
																													 new KodTablaClass() { Kod = 2, Nev = "Megnevezés" } };
		private string m_Keresett = string.Empty;
		/// <summary>
		/// Taken from prgvar.Aktidoszak_id when the control is constructed and not reassigned
		/// afterwards.
		/// </summary>
		private short m_Ev = prgvar.Aktidoszak_id;
		private IdoszakParameter ipar;

		/// <summary>
		/// Snapshot of the highlighted row's JogcimKod and its colours and font size from before
		/// highlighting, so they can be put back when the selection moves.
		/// </summary>
		private EditableJogcimRecord m_ElozoKivalJogcim = null;
		private bool m_CsakEltero = false;
		/// <summary>
		/// When true, only records with NevElteres are shown; false removes the filter. The early
		/// return skips re-assigning the filter when the value is unchanged.
		/// </summary>
		public bool CsakEltero
		{
			get { return m_CsakEltero; }
			set 
			{
				if (m_CsakEltero == value) return;
				m_CsakEltero = value;
				if (m_CsakEltero)
				{
					JogcimRecords.Filter = new Predicate<object>(FilterRecords);
				}
				else
				{
					JogcimRecords.Filter = null;
				}
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("CsakEltero"));
				}
			}
		}
		
		/// <summary>
		/// Rejects null and any item that is not an EditableJogcimRecord.
		/// </summary>
		private bool FilterRecords(object obj)
		{
			EditableJogcimRecord record = obj as EditableJogcimRecord;
			if (record != null && record.NevElteres)
				return true;
			else
				return false;
		}
		/// <summary>
		/// The setter also raises VanJogcim and Torolheto, since their values follow the loaded
		/// list.
		/// </summary>
		public ICollectionView JogcimRecords
		{
			get { return m_JogcimsView; }
			set
			{
				m_JogcimsView = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("JogcimRecords"));
					PropertyChanged(this, new PropertyChangedEventArgs("VanJogcim"));
					PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
				}
			}
		}

		/// <summary>
		/// Counts the underlying collection, not the filtered view, so it stays true even when
		/// CsakEltero hides every row.
		/// </summary>
		public bool VanJogcim
		{
			get 
			{
				if (m_Jogcims == null) return false;
				return (m_Jogcims.Count>0);
			}
		}

		/// <summary>
		/// Reads the view's current item. The change notification is raised from
		/// JogcimListDataGrid_SelectionChanged.
		/// </summary>
		public bool NevElteres
		{
			get
			{
				if (m_Jogcims == null) return false;
				if (JogcimRecords.CurrentItem == null)
				{
					return false;
				}
				else
				{
					return ((EditableJogcimRecord)JogcimRecords.CurrentItem).NevElteres;
				}
			}
		}


		/// <summary>
		/// Rebuilds the list from the database and then reselects aktrec by JogcimKod. A null
		/// aktrec, or a code that is no longer in the view, selects the first row.
		/// </summary>
		private void LoadDataToGrid(EditableJogcimRecord aktrec)
		{
			m_Jogcims.Clear();
			List<Jogcim> datasource = new List<Jogcim>();
			datasource = dbclient.GetAllJogcim((int)m_Ev);
			foreach (Jogcim rec in datasource)
			{
				EditableJogcimRecord ed = new EditableJogcimRecord(dbclient, rec);
				if (ipar.ValtozottJogcimek != null)
				{
					// If several entries share a code, the last one's JogmegnevInfo wins.
					foreach (JogcimNevValt jv in ipar.ValtozottJogcimek)
					{
						if (ed.JogcimKod == jv.JogcimKod)
						{
							ed.JogMegnevInfo = jv.JogmegnevInfo;
						}
					}
				}

				m_Jogcims.Add(ed);
			}
			JogcimRecords = CollectionViewSource.GetDefaultView(m_Jogcims);
			// Must run after JogcimRecords is assigned, because it adds sort descriptions to that
			// view.
			SetOrder();
			JogcimRecords.Refresh();
			if (aktrec == null) JogcimRecords.MoveCurrentToFirst();
			else
			{
				bool megvan = false;
				// Iterates the view, so the current sort and filter apply; a row hidden by
				// CsakEltero cannot be reselected.
				foreach (EditableJogcimRecord rec in JogcimRecords)
				{
					if (rec.JogcimKod == aktrec.JogcimKod)
					{
						JogcimRecords.MoveCurrentTo(rec);
						megvan = true;
						break;
					}
				}
				if (!megvan) JogcimRecords.MoveCurrentToFirst();
			}

			if (JogcimListDataGrid.SelectedItem != null) JogcimListDataGrid.ScrollIntoView(JogcimListDataGrid.SelectedItem);
		}

		/// <summary>
		/// Also raises KeresSzoveg because the search label depends on m_Sorrend. The sort itself
		/// is applied by sorrendCombo_SelectionChanged, not here.
		/// </summary>
		public short Sorrend
		{
			get { return m_Sorrend; }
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
			get
			{
				return m_Sorrendek;
			}
		}

		public string Keresett
		{
			get { return m_Keresett; }
			set
			{
				m_Keresett = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
				}
			}
		}

		/// <summary>
		/// Cases 0 and 1 both describe a search on JogcimKod, matching KeresTextBox_TextChanged.
		/// </summary>
		public string KeresSzoveg
		{
			get
			{
				switch (m_Sorrend)
				{
					case 0:
						return "Jogcím kódra";
					case 1:
						return "Keresés a jogcím kódra";
					case 2:
						return "Keresés a megnevezésre";
					default:
						return "";
				}
			}

		}

		#endregion

		#region Event Handlers

		private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SetOrder();
		}


		/// <summary>
		/// Each known case replaces the sort with a single ascending key. For example, 2 sorts by
		/// JogMegnev. Any other value leaves the existing sort unchanged.
		/// </summary>
		private void SetOrder()
		{
			switch (m_Sorrend)
			{
				case 0:
					JogcimRecords.SortDescriptions.Clear();
					JogcimRecords.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
					break;
				case 1:
					JogcimRecords.SortDescriptions.Clear();
					JogcimRecords.SortDescriptions.Add(new SortDescription("JogcimKod", ListSortDirection.Ascending));
					break;
				case 2:
					JogcimRecords.SortDescriptions.Clear();
					JogcimRecords.SortDescriptions.Add(new SortDescription("JogMegnev", ListSortDirection.Ascending));
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Empty text does nothing. Otherwise it picks the first row in view order whose key starts
		/// with the text, ignoring case.
		/// </summary>
		private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			string keres = (sender as TextBox).Text;

			if (keres != "")
			{
				// Remembered so the selection stays where it was when nothing matches.
				EditableJogcimRecord kivalRec = (EditableJogcimRecord)JogcimRecords.CurrentItem;
				bool megtalt = false;
				switch (m_Sorrend)
				{
					case 0:
					case 1:
						foreach (EditableJogcimRecord rec in JogcimRecords)
						{
							// The prefix is capped at the key length. Text "ab" matches code
							// "AB12", because "AB" equals "AB". Text "ab123" against code "AB1"
							// compares "AB1" with "AB123" and fails.
							if (rec.JogcimKod.Substring(0, Math.Min(keres.Length, rec.JogcimKod.Length)).ToUpper() == keres.ToUpper())
							{
								JogcimRecords.MoveCurrentTo(rec);
								JogcimListDataGrid.ScrollIntoView(JogcimListDataGrid.SelectedItem);
								megtalt = true;
								break;
							}
						}
						break;
					case 2:
						foreach (EditableJogcimRecord rec in JogcimRecords)
						{
							if (rec.JogMegnev.Substring(0, Math.Min(keres.Length, rec.JogMegnev.Length)).ToUpper() == keres.ToUpper())
							{
								JogcimRecords.MoveCurrentTo(rec);
								JogcimListDataGrid.ScrollIntoView(JogcimListDataGrid.SelectedItem);
								megtalt = true;
								break;
							}
						}
						break;
					default:
						break;
				}
				if (!megtalt)
				{
					JogcimRecords.MoveCurrentTo(kivalRec);
					JogcimListDataGrid.ScrollIntoView(JogcimListDataGrid.SelectedItem);
				}

			}
		}

		
		/// <summary>
		/// Runs only after confirmation. The popup edits the current record with UjJogcim false,
		/// and the Closed handler is attached before the blocking ShowDialog.
		/// </summary>
		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			if (MessageBox.Show("A jogcímek Zalreliaa által megadott neve utal a jogcím funkciójára, attól, hogy a nevét módosítja, a jogcím értékének számolása nem változik. A jogcím nevét csak nagyon indokolt esetben módosítsa. Biztosan módosítani szeretné a jogcím megnevezését?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
			{
				JogmegnevPopup popup = new JogmegnevPopup(dbclient, (EditableJogcimRecord)m_JogcimsView.CurrentItem);
				popup.Owner = Window.GetWindow(this);
				popup.WindowTitle = "Jogcím nevének módosítása";
				popup.JogcimRecord.UjJogcim = false;

				popup.Closed += new EventHandler(JogmegnevPopup_Closed);
				popup.ShowDialog();
			}
		}

		/// <summary>
		/// Detaches itself. On an OK result it records the user's name for this code in ipar, then
		/// persists ipar.
		/// </summary>
		private void JogmegnevPopup_Closed(object sender, EventArgs e)
		{
			JogmegnevPopup popup = sender as JogmegnevPopup;

			if (popup != null)
			{
				popup.Closed -= new EventHandler(JogmegnevPopup_Closed);

				if (popup.DialogResult.HasValue && popup.DialogResult.Value)
				{
					//ipar osszeakasztas
					bool benntalalto = false;
					// The list may be null when no names have been changed yet.
					if (ipar.ValtozottJogcimek == null) ipar.ValtozottJogcimek = new List<JogcimNevValt>();
					foreach (JogcimNevValt jogcnev in ipar.ValtozottJogcimek)
					{
						if (jogcnev.JogcimKod == popup.JogcimRecord.JogcimKod)
						{
							benntalalto = true;
							jogcnev.JogmegnevFelh = popup.JogcimRecord.JogMegnev;
						}
					}
					if (!benntalalto)
					{
						// A new entry also stores JogMegnevInfo; an existing entry only gets its
						// JogmegnevFelh updated.
						ipar.ValtozottJogcimek.Add(new JogcimNevValt() { JogcimKod = popup.JogcimRecord.JogcimKod,
																		JogmegnevFelh = popup.JogcimRecord.JogMegnev,
																		JogmegnevInfo = popup.JogcimRecord.JogMegnevInfo });
					}

					//IdoszakParameterbe kiiras
					string hiba = string.Empty;
					// The returned value and hiba are not inspected. Refresh re-runs the filter
					// and sort so the edited name is placed and filtered correctly.
					dbclient.IdoszakJogcimAdatVisszaIr(m_Ev, ipar, ref hiba);

					JogcimRecords.Refresh();
				}
			}
		}

		/// <summary>
		/// First restores the previously highlighted row's styling, found by JogcimKod in the view.
		/// It then snapshots the current row and highlights it with MenuHighlightBrush, white text
		/// and a font two points larger.
		/// </summary>
		private void JogcimListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (m_ElozoKivalJogcim != null)
			{
				foreach(EditableJogcimRecord rec in JogcimRecords)
				{
					if (rec.JogcimKod == m_ElozoKivalJogcim.JogcimKod)
					{
						rec.Megjelenites.BackColor = m_ElozoKivalJogcim.Megjelenites.BackColor;
						rec.Megjelenites.FontColor = m_ElozoKivalJogcim.Megjelenites.FontColor;
						rec.Megjelenites.FontSize = m_ElozoKivalJogcim.Megjelenites.FontSize;
						break;
					}
				}
			}
			if ((EditableJogcimRecord)JogcimRecords.CurrentItem != null)
			{
				// A fresh record each time, so the snapshot does not share its Megjelenites with
				// the live row.
				m_ElozoKivalJogcim = new EditableJogcimRecord(dbclient);
				m_ElozoKivalJogcim.JogcimKod = ((EditableJogcimRecord)JogcimRecords.CurrentItem).JogcimKod;
				m_ElozoKivalJogcim.Megjelenites.BackColor = ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.BackColor;
				m_ElozoKivalJogcim.Megjelenites.FontColor = ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.FontColor;
				m_ElozoKivalJogcim.Megjelenites.FontSize = ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.FontSize;
				((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.BackColor = SystemColors.MenuHighlightBrush;
				((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.FontColor = new SolidColorBrush(System.Windows.Media.Colors.White);
				((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.FontSize = ((EditableJogcimRecord)JogcimRecords.CurrentItem).Megjelenites.FontSize+2;
			}

			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs("NevElteres"));
			}
		}

		/// <summary>
		/// After confirmation, copies JogMegnevInfo back into JogMegnev and saves it with JogcimMuv
		/// using operation 1. A failure shows Uzenet and leaves ipar untouched.
		/// </summary>
		private void VisszaAllitButton_Click(object sender, RoutedEventArgs e)
		{
			if (MessageBox.Show("Biztos, hogy szeretné visszaállítani a jogcím eredeti Zalreliaás nevét?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
			{
				string Uzenet = string.Empty;
				EditableJogcimRecord rv = (EditableJogcimRecord)JogcimRecords.CurrentItem;
				rv.JogMegnev = rv.JogMegnevInfo;
				if (!dbclient.JogcimMuv(rv.Record, 1, ref Uzenet))
				{
					MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + Uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				}
				else
				{
					JogcimNevValt remjc = null;
					//IdoszakParameterbe kiiras
					foreach (JogcimNevValt jogcnev in ipar.ValtozottJogcimek ?? Enumerable.Empty<JogcimNevValt>())
					{
						if (jogcnev.JogcimKod == rv.JogcimKod)
						{
							remjc = jogcnev;
							break;
						}
					}
					// Only the first entry with this code is removed, and ipar is written back
					// only when an entry was found.
					if (remjc != null)
					{
						ipar.ValtozottJogcimek.Remove(remjc);
						dbclient.IdoszakJogcimAdatVisszaIr(m_Ev, ipar, ref Uzenet);
					}				

					MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
				}

			}
		}

		#endregion

	}
}
