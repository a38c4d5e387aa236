/*
 * A pick list of pay items (jogcím) for one year, shown in a sortable, searchable grid. The
 * constructor loads the records into an observable collection and wraps them in its default
 * collection view, which the grid binds to through JogcimRecords. SetOrder sorts that view by name
 * or by code, depending on m_Sorrend. Typing in the search box moves the current item to the first
 * record whose chosen field starts with the typed text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace berdotnet
{
	public partial class wind_jogcimValaszt : UserControl, INotifyPropertyChanged
	{
		#region Constructor

		/// <summary>
		/// When OsszesJogcim is false, Jogszamrog must have a value, because LoadDataToGrid reads
		/// Jogszamrog.Value to filter the load.
		/// </summary>
		public wind_jogcimValaszt(berdataprovider DBClient, int Ev, bool OsszesJogcim, int? Jogszamrog)
		{
			InitializeComponent();
			this.DataContext = this;
			dbclient = DBClient;
			m_Ev = Ev;
			m_OsszesJogcim = OsszesJogcim;
			m_Jogszamrog = Jogszamrog;
			m_Jogcims = new ObservableCollection<EditableJogcimRecord>();
			LoadDataToGrid(null);
			SetOrder();
		}

		#endregion


		#region Property

		public event PropertyChangedEventHandler PropertyChanged;
		private ObservableCollection<EditableJogcimRecord> m_Jogcims = null;
		private ICollectionView m_JogcimsView = null;
		private berdataprovider dbclient = null;
		/// <summary>
		/// Starts at 1, so the list first opens sorted by pay item code.
		/// </summary>
		private short m_Sorrend = 1;
		private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() { new KodTablaClass() { Kod = 0, Nev = "Megnevezés" },
																													 new KodTablaClass() { Kod = 1, Nev = "Jogcímkód" } };
		private string m_Keresett = string.Empty;
		private bool m_OsszesJogcim = true;
		private int? m_Jogszamrog = 0;
		public ICollectionView JogcimRecords
		{
			get { return m_JogcimsView; }
			set
			{
				m_JogcimsView = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("JogcimRecords"));
				}
			}
		}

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
		/// Gives the search box hint for the current sort mode, and an empty string for any other
		/// value.
		/// </summary>
		public string KeresSzoveg
		{
			get
			{
				switch (m_Sorrend)
				{
					case 0:
						return "Keresés a megnevezésére";
					case 1:
						return "Keresés a jogcímkódra";
				}
				return "";
			}

		}

		private int m_Ev;
		public int Ev
		{
			get
			{
				return m_Ev;
			}

			set
			{
				m_Ev = value;
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The search is a case-insensitive prefix match in view order. "ab" matches "Abc", but
		/// "ab" does not match "A", because only the first min(2,1)=1 characters are compared. If
		/// nothing matches, or the box is empty, the current item stays where it was.
		/// </summary>
		private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			string keres = (sender as TextBox).Text;

			if (keres != "")
			{
				switch (m_Sorrend)
				{
					case 0:
						foreach (EditableJogcimRecord rec in JogcimRecords)
						{
							if (rec.JogMegnev.Substring(0, Math.Min(keres.Length, rec.JogMegnev.Length)).ToUpper() == keres.ToUpper())
							{
								JogcimRecords.MoveCurrentTo(rec);
								JogcimListDataGrid.ScrollIntoView(JogcimListDataGrid.SelectedItem);
								break;
							}
						}
						break;
					case 1:
						foreach (EditableJogcimRecord rec in JogcimRecords)
						{
							if (rec.JogcimKod.Substring(0, Math.Min(keres.Length, rec.JogcimKod.Length)).ToUpper() == keres.ToUpper())
							{
								JogcimRecords.MoveCurrentTo(rec);
								JogcimListDataGrid.ScrollIntoView(JogcimListDataGrid.SelectedItem);
								break;
							}
						}
						break;
				}
			}
		}
		/// <summary>
		/// aktrec is the record to select again after the reload, matched by JogcimKod. Null, or a
		/// code that is no longer loaded, selects the first record instead.
		/// </summary>
		private void LoadDataToGrid(EditableJogcimRecord aktrec)
		{
			m_Jogcims.Clear();
			List<Jogcim> datasource = new List<Jogcim>();
			if (!m_OsszesJogcim)
				datasource = dbclient.GetAllJogcim(m_Ev, m_Jogszamrog.Value);
			else
				datasource = dbclient.GetAllJogcim(m_Ev);
			foreach (Jogcim rec in datasource)
			{
				EditableJogcimRecord ed = new EditableJogcimRecord(dbclient, rec);

				m_Jogcims.Add(ed);
			}
			// GetDefaultView gives back the same view for the same collection instance, so sort
			// descriptions added earlier stay on the view across reloads.
			JogcimRecords = CollectionViewSource.GetDefaultView(m_Jogcims);
			SetOrder();
			JogcimRecords.Refresh();
			if (aktrec == null) JogcimRecords.MoveCurrentToFirst();
			else
			{
				bool megvan = false;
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
		}


		/// <summary>
		/// Uses m_Sorrend as it stands when called. The Sorrend setter itself never calls this, so
		/// a changed order only takes effect here or on a reload.
		/// </summary>
		private void SetOrder()
		{
			switch (m_Sorrend)
			{
				case 0:
					JogcimRecords.SortDescriptions.Clear();
					JogcimRecords.SortDescriptions.Add(new SortDescription("JogMegnev", ListSortDirection.Ascending));
					
					break;
				case 1:
					JogcimRecords.SortDescriptions.Clear();
					JogcimRecords.SortDescriptions.Add(new SortDescription("JogcimKod", ListSortDirection.Ascending));
				 
					break;
				default:
					break;
			}
		}

		private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SetOrder();
		}


		#endregion
	}
}
