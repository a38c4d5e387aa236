/*
 * Lets the user sort the records returned by GetAllJogcim for one year into three chosen columns,
 * or leave them in an unselected list, and saves the choice inside the general parameters' XML.
 * The constructor fills four observable collections through LoadDataToGrid and then wraps each in
 * its default collection view, which carries the sort order and current item the grids use. The
 * add, back and all-back buttons move the same record objects between collections by way of those
 * views' current items. The OK button writes the three columns' codes back for the year, and the
 * load button rebuilds the lists from fields on each record while ignoring any saved lists.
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
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for JogcimFizbizToltPopup.xaml
    /// </summary>
	public partial class JogcimFizbizToltPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Records not placed in any column; the other three collections hold columns 1 to 3, and a
        /// record sits in exactly one of the four after loading.
        /// </summary>
        private ObservableCollection<EditableJogcimRecord> m_NemKivJogcim;
        private ObservableCollection<EditableJogcimRecord> m_KivJogcim1;
        private ObservableCollection<EditableJogcimRecord> m_KivJogcim2;
        private ObservableCollection<EditableJogcimRecord> m_KivJogcim3;
        /// <summary>
        /// Year that selects both the saved parameter entry and the records fetched from dbclient.
        /// </summary>
        private int m_Ev;

        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        /// <summary>
        /// Views over the four collections, null until the constructor assigns them; every sort,
        /// search and current-item move goes through these rather than the raw collections.
        /// </summary>
        private ICollectionView m_NemKivJogcimsView = null;
        private ICollectionView m_KivJogcim1sView = null;
        private ICollectionView m_KivJogcim2sView = null;
        private ICollectionView m_KivJogcim3sView = null;

        private string m_KeresettNemKiv = string.Empty;
        /// <summary>
        /// Sort mode of the unselected list, matching a Kod in Sorrendek: 0 entry order, 1 code, 2
        /// name.
        /// </summary>
        private short m_SorrendNemKiv = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Order matters here: the collections must exist before LoadDataToGrid clears them, and
        /// DataContext is set first so the view setters' PropertyChanged reaches bindings. The
        /// unselected view gets no sort here; it is sorted only when the order combo raises
        /// SelectionChanged.
        /// </summary>
        public JogcimFizbizToltPopup(berdataprovider DBClient, int ev)
		{
			this.InitializeComponent();
            this.DataContext = this;
            this.dbclient = DBClient;
			this.m_Ev = ev;

            m_NemKivJogcim = new ObservableCollection<EditableJogcimRecord>();
            m_KivJogcim1 = new ObservableCollection<EditableJogcimRecord>();
            m_KivJogcim2 = new ObservableCollection<EditableJogcimRecord>();
            m_KivJogcim3 = new ObservableCollection<EditableJogcimRecord>();

            this.LoadDataToGrid();
			// GetDefaultView returns the one shared view per collection, so sorting and
			// current-item changes made here are the ones WPF bindings on that collection see.
			this.KivJogcim1Records = CollectionViewSource.GetDefaultView(m_KivJogcim1);
            this.KivJogcim2Records = CollectionViewSource.GetDefaultView(m_KivJogcim2);
            this.KivJogcim3Records = CollectionViewSource.GetDefaultView( m_KivJogcim3);
            this.NemKivJogcimRecords = CollectionViewSource.GetDefaultView(m_NemKivJogcim);

			this.KivJogcim1Records.SortDescriptions.Clear();
			this.KivJogcim1Records.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
            this.KivJogcim2Records.SortDescriptions.Clear();
			this.KivJogcim2Records.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
			this.KivJogcim3Records.SortDescriptions.Clear();
			this.KivJogcim3Records.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
		}

        /// <summary>
        /// Two placement rules. If the saved entry for the year lists any code at all, membership
        /// decides with the first match winning, so a code in both Oszlop1 and Oszlop2 lands in
        /// column 1 and unlisted records go to the unselected list. Otherwise the record's own
        /// fields decide, as in JogcimBetolt.
        /// </summary>
        private void LoadDataToGrid()
        {
            this.m_NemKivJogcim.Clear();
            this.m_KivJogcim1.Clear();
            this.m_KivJogcim2.Clear();
            this.m_KivJogcim3.Clear();
            Altalano altalanosAdat = dbclient.GetAltalanosAdat();
			AltalanosParameter txAltalanosParameters = this.dbclient.AltalanosParameterXmlbol(altalanosAdat.alt_egyeb);
			// Takes the first entry for the year; when none exists an empty entry is substituted
			// below, so the count test sums to 0 and the field-based rule applies.
			FizbizJogcimParam txJogcimParam = txAltalanosParameters.FbJogcimParam.Where(a=>a.Ev == this.m_Ev).FirstOrDefault();
			if (txJogcimParam == null)
			{
				txJogcimParam = new FizbizJogcimParam() { Ev = this.m_Ev, Oszlop1 = new List<string>(), Oszlop2 = new List<string>(), Oszlop3 = new List<string>() };
			}
			List<Jogcim> jogcimek = this.dbclient.GetAllJogcim(this.m_Ev);
            foreach (Jogcim jogcim in jogcimek)
            {
				// Total of 0 also happens when a saved entry has three empty lists, so saving with
				// no chosen records makes the next load fall back to the field rule.
				if (txJogcimParam.Oszlop1.Count+txJogcimParam.Oszlop2.Count+ txJogcimParam.Oszlop3.Count > 0)
				{
					if (txJogcimParam.Oszlop1.Contains(jogcim.jogcimkod))
					{
						this.m_KivJogcim1.Add(new EditableJogcimRecord(dbclient, jogcim));
					}
					else if (txJogcimParam.Oszlop2.Contains(jogcim.jogcimkod))
					{
						this.m_KivJogcim2.Add(new EditableJogcimRecord(dbclient, jogcim));
					}
					else if (txJogcimParam.Oszlop3.Contains(jogcim.jogcimkod))
					{
						this.m_KivJogcim3.Add(new EditableJogcimRecord(dbclient, jogcim));
					}
					else
					{
						this.m_NemKivJogcim.Add(new EditableJogcimRecord(dbclient, jogcim));
					}
				}
				else
				{
					// Only jognyomt 1 or 2 qualifies for a column, then jogoszlop picks it:
					// jognyomt 2 with jogoszlop 3 goes to column 3, while jognyomt 0 or jogoszlop
					// 4 goes to the unselected list.
					if (jogcim.jognyomt == 1 || jogcim.jognyomt == 2)
					{
						switch (jogcim.jogoszlop)
						{
							case 1:
								this.m_KivJogcim1.Add(new EditableJogcimRecord(dbclient, jogcim));
								break;
							case 2:
								this.m_KivJogcim2.Add(new EditableJogcimRecord(dbclient, jogcim));
								break;
							case 3:
								this.m_KivJogcim3.Add(new EditableJogcimRecord(dbclient, jogcim));
								break;
							default:
								this.m_NemKivJogcim.Add(new EditableJogcimRecord(dbclient, jogcim));
								break;
						}
					}
					else
					{
						this.m_NemKivJogcim.Add(new EditableJogcimRecord(dbclient, jogcim));
					}
				}
            }
        }

        /// <summary>
        /// Hands out the live collections, so changes made through them show up in the matching
        /// views.
        /// </summary>
        public ObservableCollection<EditableJogcimRecord> NemKivJogcim
        {
            get { return m_NemKivJogcim; }
        }

        public ObservableCollection<EditableJogcimRecord> KivJogcim1
        {
            get { return m_KivJogcim1; }
        }

        public ObservableCollection<EditableJogcimRecord> KivJogcim2
        {
            get { return this.m_KivJogcim2; }
        }

        public ObservableCollection<EditableJogcimRecord> KivJogcim3
        {
            get { return this.m_KivJogcim3; }
        }

        /// <summary>
        /// Each view setter stores the view and raises PropertyChanged with its property name so
        /// bindings pick up the new view; they are set only in the constructor.
        /// </summary>
        public ICollectionView NemKivJogcimRecords
        {
            get
            {
                return m_NemKivJogcimsView;
            }
            set
            {
                this.m_NemKivJogcimsView = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("NemKivJogcimRecords"));
                }
            }
        }

        public ICollectionView KivJogcim1Records
        {
            get
            {
                return m_KivJogcim1sView;
            }
            set
            {
                this.m_KivJogcim1sView = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KivJogcim1Records"));
                }
            }
        }

        public ICollectionView KivJogcim2Records
        {
            get
            {
                return m_KivJogcim2sView;
            }
            set
            {
                this.m_KivJogcim2sView = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KivJogcim2Records"));
                }
            }
        }

        public ICollectionView KivJogcim3Records
        {
            get
            {
                return m_KivJogcim3sView;
            }
            set
            {
                this.m_KivJogcim3sView = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KivJogcim3Records"));
                }
            }
        }

        public string WindowTitle
        {
            get {
                return m_WindowTitle;
            }
            set {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// Also announces KeresSzovegNemKiv because that label text is computed from this value.
        /// Setting it does not re-sort; SetOrderNemKiv does that.
        /// </summary>
        public short SorrendNemKiv
        {
            get
			{
				return this.m_SorrendNemKiv;
            }
            set
            {
                this.m_SorrendNemKiv = value;
				if (PropertyChanged != null)
				{
					this.PropertyChanged(this, new PropertyChangedEventArgs("SorrendNemKiv"));
					this.PropertyChanged(this, new PropertyChangedEventArgs("KeresSzovegNemKiv"));
				}
			}
        }

		/// <summary>
		/// Static and shared by every window instance; its Kod values are the cases handled by
		/// SetOrderNemKiv and KeresSzovegNemKiv.
		/// </summary>
		private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() {
				new KodTablaClass() {Kod = 0, Nev="Rögzítési sorrend" },
				new KodTablaClass() {Kod = 1, Nev="Jogcímkód" },
				new KodTablaClass() {Kod = 2, Nev="Megnevezés" }
			};

		public ObservableCollection<KodTablaClass> Sorrendek
		{
			get
			{
				return m_Sorrendek;
			}
		}

		public string KeresettNemKiv
		{
			get
			{
				return m_KeresettNemKiv;
			}
			set
			{
				this.m_KeresettNemKiv = value;
				if (this.PropertyChanged != null)
				{
					this.PropertyChanged(this, new PropertyChangedEventArgs("KeresettNemKiv"));
				}
			}
		}



		private void sorrendNemKivCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.SetOrderNemKiv();
		}

		/// <summary>
		/// Replaces the unselected view's single sort key with the property for the current mode;
		/// any value outside 0 to 2 keeps the existing sort.
		/// </summary>
		private void SetOrderNemKiv()
		{
			switch (this.m_SorrendNemKiv)
			{
				case 0:
					this.NemKivJogcimRecords.SortDescriptions.Clear();
					this.NemKivJogcimRecords.SortDescriptions.Add(new SortDescription("JogSorrend", ListSortDirection.Ascending));
					break;
				case 1:
					this.NemKivJogcimRecords.SortDescriptions.Clear();
					this.NemKivJogcimRecords.SortDescriptions.Add(new SortDescription("JogcimKod", ListSortDirection.Ascending));
					break;
				case 2:
					this.NemKivJogcimRecords.SortDescriptions.Clear();
					this.NemKivJogcimRecords.SortDescriptions.Add(new SortDescription("JogMegnev", ListSortDirection.Ascending));
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Label for the search box; modes 0 and 1 both search on the code, as in the TextChanged
		/// handler.
		/// </summary>
		public string KeresSzovegNemKiv
		{
			get
			{
				switch (m_SorrendNemKiv)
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

		/// <summary>
		/// Case-insensitive prefix search over the view in its displayed order, stopping at the
		/// first hit. Each record's text is cut to the search length before comparing: typing "ab"
		/// matches code "AB12", while a code "A" never matches "AB" because "A" is compared to
		/// "AB". Empty text leaves the current item alone.
		/// </summary>
		private void NemKivJogcimKeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresettSzoveg = (sender as TextBox).Text;
			if (keresettSzoveg != "")
			{
				switch (this.m_SorrendNemKiv)
				{
					case 0:
					case 1:
						foreach (EditableJogcimRecord record in NemKivJogcimRecords)
						{
							if (record.JogcimKod.Substring(0, Math.Min(keresettSzoveg.Length, record.JogcimKod.Length)).ToUpper() == keresettSzoveg.ToUpper())
							{
								NemKivJogcimRecords.MoveCurrentTo(record);
								// MoveCurrentTo changes the view's current item; the grid's
								// SelectedItem is scrolled to only when it is not null.
								if (this.NemKivJogcimDataGrid.SelectedItem != null) this.NemKivJogcimDataGrid.ScrollIntoView(this.NemKivJogcimDataGrid.SelectedItem);
								break;
							}
						}
						break;
					case 2:
						foreach (EditableJogcimRecord record in NemKivJogcimRecords)
						{
							if (record.JogMegnev.Substring(0, Math.Min(keresettSzoveg.Length, record.JogMegnev.Length)).ToUpper() == keresettSzoveg.ToUpper())
							{
								NemKivJogcimRecords.MoveCurrentTo(record);
								if (this.NemKivJogcimDataGrid.SelectedItem != null) this.NemKivJogcimDataGrid.ScrollIntoView(this.NemKivJogcimDataGrid.SelectedItem);
								break;
							}
						}
						break;
					default:
						break;
				}
			}
		}

        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog and returns false to the
        /// caller.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

		/// <summary>
		/// Rereads the general data instead of reusing what was loaded, then overwrites the three
		/// code lists of every entry for the year, or appends a new entry when none exists. The
		/// unselected list is not stored; its records come back through the placement rules on the
		/// next load. On a failed save the window stays open with the message; on success it closes
		/// with true.
		/// </summary>
		private void RendbenButton_Click(object sender, RoutedEventArgs e)
		{
			Altalano altalanosAdat = this.dbclient.GetAltalanosAdat();
			AltalanosParameter txAltalanosParameters = this.dbclient.AltalanosParameterXmlbol(altalanosAdat.alt_egyeb);
			bool letezik = false;
			foreach (FizbizJogcimParam txJogcimParam in txAltalanosParameters.FbJogcimParam)
			{
				if (txJogcimParam.Ev == this.m_Ev)
				{
					txJogcimParam.Oszlop1.Clear();
					txJogcimParam.Oszlop2.Clear();
					txJogcimParam.Oszlop3.Clear();
					// Codes are written in collection order, that is load order plus later
					// additions, not the view's sorted order.
					foreach (EditableJogcimRecord record in this.m_KivJogcim1)
					{
						txJogcimParam.Oszlop1.Add(record.JogcimKod);
					}
					foreach (EditableJogcimRecord record in this.m_KivJogcim2)
					{
						txJogcimParam.Oszlop2.Add(record.JogcimKod);
					}
					foreach (EditableJogcimRecord record in this.m_KivJogcim3)
					{
						txJogcimParam.Oszlop3.Add(record.JogcimKod);
					}
					letezik = true;
				}
			}
			if (!letezik)
			{
				FizbizJogcimParam txJogcimParam = new FizbizJogcimParam() { Ev = this.m_Ev, Oszlop1 = new List<string>(), Oszlop2 = new List<string>(), Oszlop3 = new List<string>() };
				foreach (EditableJogcimRecord record in this.m_KivJogcim1)
				{
					txJogcimParam.Oszlop1.Add(record.JogcimKod);
				}
				foreach (EditableJogcimRecord record in this.m_KivJogcim2)
				{
					txJogcimParam.Oszlop2.Add(record.JogcimKod);
				}
				foreach (EditableJogcimRecord record in this.m_KivJogcim3)
				{
					txJogcimParam.Oszlop3.Add(record.JogcimKod);
				}
				txAltalanosParameters.FbJogcimParam.Add(txJogcimParam);
			}
			// Serializes the updated parameters back into alt_egyeb before the record is saved.
			altalanosAdat.alt_egyeb = this.dbclient.AltalanosParameterXmlbe(txAltalanosParameters);
			string uzenet = string.Empty;

			if (!this.dbclient.AltalanosMuv(altalanosAdat, 1, ref uzenet))
			{
				MessageBox.Show("Hiba történt a jogcímek tárolása közben:" + Environment.NewLine + uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			else
			{
				MessageBox.Show("A jogcímek tárolása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
				this.DialogResult = true;
			}
		}

		private void HozzaAd1Button_Click(object sender, RoutedEventArgs e)
		{
			HozzaAd(1);
		}

		private void HozzaAd2Button_Click(object sender, RoutedEventArgs e)
		{
			HozzaAd(2);
		}

		private void HozzaAd3Button_Click(object sender, RoutedEventArgs e)
		{
			HozzaAd(3);
		}

		/// <summary>
		/// Moves the unselected view's current item into the chosen column as the same object, so
		/// its edits travel with it. The column view's JogSorrend sort places it, and it becomes
		/// that column's current item so the grid can scroll to it. Nothing happens when no item is
		/// current.
		/// </summary>
		private void HozzaAd(int oszlop)
		{
			if (this.NemKivJogcimRecords.CurrentItem != null)
			{
				EditableJogcimRecord txKijeloltJogcim = (EditableJogcimRecord)this.NemKivJogcimRecords.CurrentItem;
				m_NemKivJogcim.Remove(txKijeloltJogcim);
				switch (oszlop)
				{
					case 1:
						m_KivJogcim1.Add(txKijeloltJogcim);
						KivJogcim1Records.MoveCurrentTo(txKijeloltJogcim);
						KivJogcim1DataGrid.ScrollIntoView(KivJogcim1DataGrid.SelectedItem);
						break;
					case 2:
						m_KivJogcim2.Add(txKijeloltJogcim);
						KivJogcim2Records.MoveCurrentTo(txKijeloltJogcim);
						KivJogcim2DataGrid.ScrollIntoView(KivJogcim2DataGrid.SelectedItem);
						break;
					case 3:
						m_KivJogcim3.Add(txKijeloltJogcim);
						KivJogcim3Records.MoveCurrentTo(txKijeloltJogcim);
						KivJogcim3DataGrid.ScrollIntoView(KivJogcim3DataGrid.SelectedItem);
						break;
					default:
						break;
				}
			}
		}

		private void Vissza1Button_Click(object sender, RoutedEventArgs e)
		{
			Vissza(1);
		}

		private void Vissza2Button_Click(object sender, RoutedEventArgs e)
		{
			Vissza(2);
		}

		private void Vissza3Button_Click(object sender, RoutedEventArgs e)
		{
			Vissza(3);
		}

		/// <summary>
		/// Mirror of HozzaAd: moves the chosen column's current item back to the unselected list
		/// and makes it current there, doing nothing when the column has no current item.
		/// </summary>
		private void Vissza(int oszlop)
		{
			switch (oszlop)
			{
				case 1:
					if (this.KivJogcim1Records.CurrentItem != null)
					{
						EditableJogcimRecord txKijeloltJogcim = (EditableJogcimRecord)this.KivJogcim1Records.CurrentItem;
						m_KivJogcim1.Remove(txKijeloltJogcim);
						m_NemKivJogcim.Add(txKijeloltJogcim);
						NemKivJogcimRecords.MoveCurrentTo(txKijeloltJogcim);
						NemKivJogcimDataGrid.ScrollIntoView(NemKivJogcimDataGrid.SelectedItem);
					}
					break;
				case 2:
					if (this.KivJogcim2Records.CurrentItem != null)
					{
						EditableJogcimRecord txKijeloltJogcim = (EditableJogcimRecord)this.KivJogcim2Records.CurrentItem;
						m_KivJogcim2.Remove(txKijeloltJogcim);
						m_NemKivJogcim.Add(txKijeloltJogcim);
						NemKivJogcimRecords.MoveCurrentTo(txKijeloltJogcim);
						NemKivJogcimDataGrid.ScrollIntoView(NemKivJogcimDataGrid.SelectedItem);
					}
					break;
				case 3:
					if (this.KivJogcim3Records.CurrentItem != null)
					{
						EditableJogcimRecord txKijeloltJogcim = (EditableJogcimRecord)this.KivJogcim3Records.CurrentItem;
						m_KivJogcim3.Remove(txKijeloltJogcim);
						m_NemKivJogcim.Add(txKijeloltJogcim);
						NemKivJogcimRecords.MoveCurrentTo(txKijeloltJogcim);
						NemKivJogcimDataGrid.ScrollIntoView(NemKivJogcimDataGrid.SelectedItem);
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Lets the borderless window be dragged by pressing the left mouse button anywhere on it.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.MouseLeftButtonDown += (a, b) => DragMove();
		}

        /// <summary>
        /// Asks for confirmation only when some column holds records, since reloading discards that
        /// layout; an empty layout reloads without asking. The wait cursor is shown while
        /// reloading.
        /// </summary>
        private void BetoltButton_Click(object sender, RoutedEventArgs e)
        {
			bool folytat = true;
			if (m_KivJogcim1.Count+ m_KivJogcim2.Count+ m_KivJogcim3.Count > 0)
			{
				folytat = MessageBox.Show("Amennyiben betölti az Pribelio eredeti beállításait, az Ön beállításai elvesznek." +
					" Biztos szeretné betölteni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
			}
            if (folytat)
			{
                Mouse.OverrideCursor = Cursors.Wait;
				this.JogcimBetolt();
                Mouse.OverrideCursor = null;
            }
        }

		/// <summary>
		/// Rebuilds all four lists from the records' jognyomt and jogoszlop fields alone, ignoring
		/// saved lists; nothing is stored until the OK button is pressed.
		/// </summary>
		private void JogcimBetolt()
		{
            this.m_NemKivJogcim.Clear();
            this.m_KivJogcim1.Clear();
            this.m_KivJogcim2.Clear();
            this.m_KivJogcim3.Clear();
            List<Jogcim> jogcimek = this.dbclient.GetAllJogcim(this.m_Ev);
            foreach (Jogcim jogcim in jogcimek)
            {
                if (jogcim.jognyomt == 1 || jogcim.jognyomt == 2)
                {
                    switch (jogcim.jogoszlop)
                    {
                        case 1:
                            this.m_KivJogcim1.Add(new EditableJogcimRecord(dbclient, jogcim));
                            break;
                        case 2:
                            this.m_KivJogcim2.Add(new EditableJogcimRecord(dbclient, jogcim));
                            break;
                        case 3:
                            this.m_KivJogcim3.Add(new EditableJogcimRecord(dbclient, jogcim));
                            break;
                        default:
                            this.m_NemKivJogcim.Add(new EditableJogcimRecord(dbclient, jogcim));
                            break;
                    }
                }
                else
                {
                    this.m_NemKivJogcim.Add(new EditableJogcimRecord(dbclient, jogcim));
                }
            }


        }

		private void OsszesVissza3Button_Click(object sender, RoutedEventArgs e)
		{
			OsszesVissza(3);
		}

		private void OsszesVissza2Button_Click(object sender, RoutedEventArgs e)
		{
			OsszesVissza(2);
		}

		private void OsszesVissza1Button_Click(object sender, RoutedEventArgs e)
		{
			OsszesVissza(1);
		}

		/// <summary>
		/// Copies every record of the column, in its view's sorted order, to the end of the
		/// unselected list, then empties the column. Clearing happens after the loop because
		/// changing the collection under the view while it is enumerated would break the loop.
		/// </summary>
		private void OsszesVissza(int oszlop)
		{
			switch (oszlop)
			{
				case 1:
					foreach (EditableJogcimRecord record in this.KivJogcim1Records)
					{
						m_NemKivJogcim.Add(record);
					}
					m_KivJogcim1.Clear();
					break;
				case 2:
					foreach (EditableJogcimRecord record in this.KivJogcim2Records)
					{
						m_NemKivJogcim.Add(record);
					}
					m_KivJogcim2.Clear();
					break;
				case 3:
					foreach (EditableJogcimRecord record in this.KivJogcim3Records)
					{
						m_NemKivJogcim.Add(record);
					}
					m_KivJogcim3.Clear();
					break;
				default:
					break;
			}
		}
	}
}
