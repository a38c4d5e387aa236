/*
 * Shows a year's hozott adat jogcím records in a sortable, searchable grid and keeps the database
 * in step with moves, inserts and deletes. Records are loaded from dbclient into m_Hozjogs, and
 * the grid works through its default collection view, m_HozjogsView, whose current item drives
 * editing, deletion and search. Position in the "Rögzítési sorrend" order comes from the decimal
 * HozjogSorr. A new or dragged record gets the midpoint of its two neighbours' values, so no other
 * row needs renumbering. Drag and drop is wired only when the control is created with Rogzit set.
 */
namespace berdotnet
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
	using System.Windows.Media;
	using System.Windows.Input;
	using System.ComponentModel;
	using System.Windows.Controls.Primitives;
	using System.Collections.ObjectModel;
	using System.Windows.Interop;
	using System.Windows.Resources;
	using System.Collections.Generic;
	using System.Windows.Media.Animation;

	/// <summary>
	/// Interaction logic for wind_hozjogValaszt.xaml
	/// </summary>
	public partial class wind_hozjogValaszt : UserControl, INotifyPropertyChanged
    {
		/// <summary>
		/// Lets the row hit test take either MouseButtonEventArgs.GetPosition or
		/// DragEventArgs.GetPosition, so pressing and dropping share one row lookup.
		/// </summary>
		public delegate Point GetDragDropPosition(IInputElement theElement);

		#region NotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Member definitions

        /// <summary>
        /// Source collection behind m_HozjogsView. Inserts and removals go here, while the view
        /// supplies sort order and the current item.
        /// </summary>
        private ObservableCollection<EditableHozjogRecord> m_Hozjogs;
		private ICollectionView m_HozjogsView = null;

		private berdataprovider dbclient = null;
        private int m_Ev;
        /// <summary>
        /// Sort key selector matching the Kod values of m_Sorrendek: 0 is HozjogSorr, 1 is
        /// HozjogKod, 2 is HozjogMegnev. It starts at 1.
        /// </summary>
        private short m_Sorrend = 1;
        private string m_Keresett = String.Empty;
        private bool m_Rogzit = false;

        /// <summary>
        /// Row index, in view order, where the left button went down. The Drop handler reads it as
        /// the source row, and -1 means no row was hit.
        /// </summary>
        private int prevRowIndex = -1;

        /// <summary>
        /// Static, so one list of the three sort choices is shared by every instance.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>()
        {
            new KodTablaClass() { Kod = 0, Nev = "Rögzítési sorrend" },
            new KodTablaClass() { Kod = 1, Nev = "Hozott jogcímkód" },
            new KodTablaClass() { Kod = 2, Nev = "Megnevezés" }
        };
        #endregion
        /// <summary>
        /// SetOrder runs before LoadDataToGrid only if HozjogRecords already exists. The load
        /// therefore comes first, because SetOrder reads HozjogRecords.
        /// </summary>
        public wind_hozjogValaszt(berdataprovider DBClient, int Ev, bool Rogzit)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;
            m_Ev = Ev;
            m_Rogzit = Rogzit;

            m_Hozjogs = new ObservableCollection<EditableHozjogRecord>();
            LoadDataToGrid(null);
            SetOrder();

			if (Rogzit)
            {
				HozjogListDataGrid.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HozjogListDataGrid_PreviewMouseLeftButtonDown);
				HozjogListDataGrid.Drop += new DragEventHandler(HozjogListDataGrid_Drop);
			}
		}

        #region Event handling of DataGrid Drag and Drop

		/// <summary>
		/// GetDescendantBounds is in the row's own coordinates, and pos is asked for the mouse
		/// position relative to that same row, so Contains works without converting between
		/// coordinate systems. A null row, such as one whose container is not realised, never
		/// matches.
		/// </summary>
		private bool IsTheMouseOnTargetRow(Visual theTarget, GetDragDropPosition pos)
		{
			if (theTarget != null)
			{
				Rect posBounds = VisualTreeHelper.GetDescendantBounds(theTarget);
				Point theMousePos = pos((IInputElement)theTarget);
				return posBounds.Contains(theMousePos);
			}
			else return false;
		}

		/// <summary>
		/// Returns null while containers are still being generated. ContainerFromIndex also gives
		/// null for rows without a container, so callers must accept null.
		/// </summary>
		private DataGridRow GetDataGridRowItem(int index)
		{
			if (HozjogListDataGrid.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated) return null;
			return HozjogListDataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
		}

		/// <summary>
		/// Scans the rows in view order and returns the first whose bounds hold the mouse, or -1 if
		/// none does. An example is a press between rows or below the last row.
		/// </summary>
		private int GetDataGridItemCurrentRowIndex(GetDragDropPosition pos)
		{
			int curIndex = -1;
			for (int i = 0; i < HozjogListDataGrid.Items.Count; i++)
			{
				DataGridRow itm = GetDataGridRowItem(i);
				if (IsTheMouseOnTargetRow(itm, pos))
				{
					curIndex = i;
					break;
				}
			}
			return curIndex;
		}

		/// <summary>
		/// DragDrop.DoDragDrop blocks until the drag ends, and HozjogListDataGrid_Drop runs inside
		/// that call while prevRowIndex still holds the source row.
		/// </summary>
		private void HozjogListDataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			prevRowIndex = GetDataGridItemCurrentRowIndex(e.GetPosition);
			if (prevRowIndex < 0) return;
			HozjogListDataGrid.SelectedIndex = prevRowIndex;
			EditableHozjogRecord selectedHozjog = HozjogListDataGrid.Items[prevRowIndex] as EditableHozjogRecord;

			if (selectedHozjog == null) return;
			DragDropEffects dragdropeffects = DragDropEffects.Move;
			if (DragDrop.DoDragDrop(HozjogListDataGrid, selectedHozjog, dragdropeffects) != DragDropEffects.None)
			{
				HozjogListDataGrid.SelectedItem = selectedHozjog;
			}
		}

		private void HozjogListDataGrid_Drop(object sender, DragEventArgs e)
		{
			if (prevRowIndex < 0) return;

			int index = this.GetDataGridItemCurrentRowIndex(e.GetPosition);
			if (index < 0 || index == prevRowIndex) return;

			// prevRowIndex was taken from Items, which follows the view's sort, so the view is
			// positioned to read the dragged record rather than indexing m_Hozjogs.
			m_HozjogsView.MoveCurrentToPosition(prevRowIndex);
			EditableHozjogRecord movedHozjog = (EditableHozjogRecord)m_HozjogsView.CurrentItem;

			decimal minus = 0;
			decimal plus = 0;
            // minus and plus are read from view positions before the record is removed, so they
            // are the target row and its neighbour in the list as it was shown during the drag.
            // Dragged upward, the neighbour is the row above the target. Dragged downward, the row
            // goes after the target, so it is the row below. After the last row, 1000 is added.
            if (index > prevRowIndex) {
                if (index + 1 < m_Hozjogs.Count) {
                    m_HozjogsView.MoveCurrentToPosition(index + 1);
                    minus = ((EditableHozjogRecord)m_HozjogsView.CurrentItem).HozjogSorr;
                } else {
                    m_HozjogsView.MoveCurrentToPosition(index);
                    minus = ((EditableHozjogRecord)m_HozjogsView.CurrentItem).HozjogSorr + 1000;
                }
            } else if (index != 0) {
                m_HozjogsView.MoveCurrentToPosition(index - 1);
                minus = ((EditableHozjogRecord)m_HozjogsView.CurrentItem).HozjogSorr;
            }
            m_HozjogsView.MoveCurrentToPosition(index);
            plus = ((EditableHozjogRecord)m_HozjogsView.CurrentItem).HozjogSorr;

			// The record is removed before the database write and reinserted at the drop index on
			// success. When HozjogMuv returns false, the old HozjogSorr is restored, the record
			// goes back to its former place and errmess is shown.
			decimal oldSorr = movedHozjog.HozjogSorr;
			int oldIndex = m_Hozjogs.IndexOf(movedHozjog);
			m_Hozjogs.Remove(movedHozjog);
			// Worked example in view order, with rows at 1000, 2000 and 3000. Dragging row 0 onto
			// row 1 gives minus 3000 and plus 2000, so the value is 2500. Dragging row 2 onto row
			// 1 gives minus 1000 and plus 2000, so 1500. Dragging onto row 0 upward leaves minus
			// at 0, so half of row 0's value is used.
			movedHozjog.HozjogSorr = (minus + plus) / 2;

			var errmess = string.Empty;
			// Only the HozjogSorr change is written, through the wrapped Record. The other rows
			// keep their values.
			if (dbclient.HozjogMuv(movedHozjog.Record, 1, ref errmess))
			{
				m_Hozjogs.Insert(index, movedHozjog);
				m_HozjogsView.MoveCurrentTo(movedHozjog);
			}
			else
			{
				movedHozjog.HozjogSorr = oldSorr;
				m_Hozjogs.Insert(oldIndex, movedHozjog);
				m_HozjogsView.MoveCurrentTo(movedHozjog);
				MessageBox.Show("Hiba történt mentés közben!" + Environment.NewLine + errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
			}

		}

		#endregion
		#region Properties and member variables

		/// <summary>
		/// Replacing the view also raises VanHozjog and Torolheto, because both depend on the
		/// collection and its current item.
		/// </summary>
		public ICollectionView HozjogRecords
		{
			get { return m_HozjogsView; }
			set
			{
				m_HozjogsView = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("HozjogRecords"));
					PropertyChanged(this, new PropertyChangedEventArgs("VanHozjog"));
					PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
				}
			}
		}

        public bool VanHozjog
        {
            get
            {
                if (m_Hozjogs == null) return false;
                return m_Hozjogs.Count > 0;
            }
        }

        /// <summary>
        /// True only when a current item exists and its HozjogHaszn is not 1. With an empty list or
        /// no current item, it is false.
        /// </summary>
        public bool Torolheto {
            get {
				if (m_Hozjogs == null) return false;
				if (m_Hozjogs.Count > 0)
                {
					if (m_HozjogsView.CurrentItem != null)
					{
						if (((EditableHozjogRecord)m_HozjogsView.CurrentItem).HozjogHaszn == (short)1) return false;
						return true;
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

        /// <summary>
        /// The setter raises KeresSzoveg and RogzSorrend because both are computed from m_Sorrend.
        /// It does not re-sort; sorrendCombo_SelectionChanged calls SetOrder for that.
        /// </summary>
        public short Sorrend {
            get { return m_Sorrend; }
            set {
                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                    PropertyChanged(this, new PropertyChangedEventArgs("RogzSorrend"));
                }
            }
        }

        /// <summary>
        /// True only for the HozjogSorr order, the one in which drag positions and midpoints match
        /// what is shown.
        /// </summary>
        public bool RogzSorrend {
            get { return m_Sorrend == 0; }
        }

        public ObservableCollection<KodTablaClass> Sorrendek { get { return m_Sorrendek; } }

        public string Keresett {
            get { return m_Keresett; }
            set {
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        public string KeresSzoveg {
            get 
            {
                switch (m_Sorrend)
                {
                    case 0:
                    case 1:
                        return "Keresés a hozott adat jogcímkódra";
                    case 2:
                        return "Keresés a megnevezésére";
                    default:
                        return "";
                }
            }
        }

        public int Ev {
            get { return m_Ev;}
            set { m_Ev = value; }
        }

        public bool Rogzit {
            get { return m_Rogzit; }
            set {
                if (m_Rogzit == value) return;
                m_Rogzit = value;
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs("Rogzit"));
                }
            }
        }

        public bool Minovels {
            get { return prgvar.IsMinovels;  }
        }

        #endregion

        /// <summary>
        /// Case-insensitive prefix match against HozjogKod for sort choices 0 and 1, and against
        /// HozjogMegnev for 2. The first match in view order becomes current. If the field is
        /// shorter than the text, the whole field is compared, so "AB12" can't match "AB". Empty
        /// text leaves the current row unchanged.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string Keres = (sender as TextBox).Text;
            if (Keres != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                    case 1:
                        foreach (var jog in HozjogRecords)
                        {
                            if (((EditableHozjogRecord)jog).HozjogKod.Substring(0, Math.Min(Keres.Length, ((EditableHozjogRecord)jog).HozjogKod.Length)).ToUpper() == Keres.ToUpper())
                            {
                                HozjogRecords.MoveCurrentTo(jog);
                                // Scrolls to SelectedItem, which follows the view's current item
                                // in the grid.
                                HozjogListDataGrid.ScrollIntoView(HozjogListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 2:
                        foreach (var jog in HozjogRecords)
                        {
                            if (((EditableHozjogRecord)jog).HozjogMegnev.Substring(0, Math.Min(Keres.Length, ((EditableHozjogRecord)jog).HozjogMegnev.Length)).ToUpper() == Keres.ToUpper())
                            {
                                HozjogRecords.MoveCurrentTo(jog);
                                HozjogListDataGrid.ScrollIntoView(HozjogListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    default:
                        break;
                }
                ;
            }
        }

        #region Helper utility functions

        /// <summary>
        /// Rebuilds every record from the database for m_Ev, reapplies the sort and restores the
        /// current row. The restore matches on HozjogKod because the new objects are not the old
        /// instances. If no record has the same code, or aktrec is null, the first row becomes
        /// current.
        /// </summary>
        private void LoadDataToGrid(EditableHozjogRecord aktrec)
        {
            m_Hozjogs.Clear();
            var hozjogs = dbclient.GetAllHozjog(m_Ev);
            foreach (var hozjog in hozjogs)
            {
                var record = new EditableHozjogRecord(dbclient, hozjog);
                m_Hozjogs.Add(record);
            }

            // Setting the property raises VanHozjog and Torolheto once the list is refilled.
            HozjogRecords = CollectionViewSource.GetDefaultView(m_Hozjogs);
            SetOrder();
            HozjogRecords.Refresh();
            if (aktrec == null)
                HozjogRecords.MoveCurrentToFirst();
            else
            {
                bool megvanmeg = false;
                foreach (var hozjog in HozjogRecords)
                {
                    if (((EditableHozjogRecord)hozjog).HozjogKod == aktrec.HozjogKod)
                    {
                        HozjogRecords.MoveCurrentTo(hozjog);
                        megvanmeg = true;
                        break;
                    }
                }
                if (!megvanmeg) HozjogRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Replaces any earlier sort with a single ascending key. Other values of m_Sorrend leave
        /// the current sort in place.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    HozjogRecords.SortDescriptions.Clear();
                    HozjogRecords.SortDescriptions.Add(new SortDescription("HozjogSorr", ListSortDirection.Ascending));
                    break;
                case 1:
                    HozjogRecords.SortDescriptions.Clear();
                    HozjogRecords.SortDescriptions.Add(new SortDescription("HozjogKod", ListSortDirection.Ascending));
                    break;

                case 2:
                    HozjogRecords.SortDescriptions.Clear();
                    HozjogRecords.SortDescriptions.Add(new SortDescription("HozjogMegnev", ListSortDirection.Ascending));
                    break;
                default:
                    break;
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Works out HozjogSorr for the new record before opening the popup. The value is the
        /// midpoint between the current row and its neighbour, or 1000 when the list is empty.
        /// </summary>
        private void UjHozjogButton_Click(object sender, RoutedEventArgs e)
        {
            bool eleszur = false;
            // The question is asked only while the first row is current. For any other row,
            // eleszur stays false and the new record goes after the current one.
            if (m_HozjogsView.CurrentPosition == 0)
            {
                if (MessageBox.Show("Jogcím elé szúrjam be?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK) eleszur = true;
            }

            HozjogPopup popup = new HozjogPopup(dbclient, new EditableHozjogRecord(dbclient));
            popup.Owner = Window.GetWindow(this);
			popup.WindowTitle = "Új hozott adat jogcím";
			popup.HozjogRecord.UjHozjog = true;

            // When no row is current, myhozjogsorr is 0, so an insert after it halves the
            // neighbour's value.
            decimal myhozjogsorr = m_HozjogsView.CurrentItem != null ? ((EditableHozjogRecord)m_HozjogsView.CurrentItem).HozjogSorr : 0;
			decimal otherhozjogsorr = 0;
			decimal newhozjogsorr = 1000;
			if (m_Hozjogs.Count != 0)
            {
				// Inserting before the first row leaves otherhozjogsorr at 0, so a first row at
				// 1000 gives 500. The inner CurrentPosition check is false there, because eleszur
				// is only set at position 0.
				if (eleszur)
				{
					if (m_HozjogsView.CurrentPosition != 0)
					{
						m_HozjogsView.MoveCurrentToPrevious();
						otherhozjogsorr = ((EditableHozjogRecord)m_HozjogsView.CurrentItem).HozjogSorr;
					}
				}
				else
				{
					// If the current row is last, with value 3000, the other value is 4000 and the
					// new record gets 3500. Otherwise, between 1000 and 2000 it gets 1500.
					if (m_HozjogsView.CurrentPosition == m_Hozjogs.Count - 1)
					{
                        // ha az utolsónál vagyunk: kezdeti érték + 1000
                            otherhozjogsorr = myhozjogsorr + 1000;
                    }
					else
					{
						// Moving to the next row also changes the current item while the popup is
						// open.
						m_HozjogsView.MoveCurrentToNext();
						otherhozjogsorr = ((EditableHozjogRecord)m_HozjogsView.CurrentItem).HozjogSorr;
					}
				}
				newhozjogsorr = (myhozjogsorr + otherhozjogsorr) / 2;
			}


			popup.HozjogRecord.HozjogSorr = newhozjogsorr;
			popup.Closed += HozjogPopup_Closed;
			popup.ShowDialog();
            
        }

        /// <summary>
        /// The handler is attached to each popup separately, so it is detached here to stop the
        /// closed dialog from keeping a subscription. A null DialogResult counts as cancelled.
        /// </summary>
        private void HozjogPopup_Closed(object sender, EventArgs e)
        {
            HozjogPopup dlg = sender as HozjogPopup;
            if (dlg != null)
            {
                dlg.Closed -= HozjogPopup_Closed;
                if (dlg.DialogResult != null && (bool)dlg.DialogResult)
                {
                    if (dlg.HozjogRecord.UjHozjog)
                    {
                        // A new record is wrapped in a fresh EditableHozjogRecord around the
                        // dialog's Record and added to the source. The view's sort places it.
                        EditableHozjogRecord ujrecord = new EditableHozjogRecord(dbclient, dlg.HozjogRecord.Record);
                        m_Hozjogs.Add(ujrecord);
                        HozjogRecords.MoveCurrentTo(ujrecord);

                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("HozjogRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanHozjog"));
                            PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // In an edit, the popup changed the listed object itself, so only a
                        // Refresh is needed to re-sort it.
                        HozjogRecords.Refresh();
                    }
                }
            }
        }


        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current item itself, so the popup's edits act directly on the row shown
            // in the grid.
            HozjogPopup popup = new HozjogPopup(dbclient, (EditableHozjogRecord)m_HozjogsView.CurrentItem);
            popup.Owner = Window.GetWindow(this);
			popup.WindowTitle = "Hozott adat jogcím módosítás";
			popup.HozjogRecord.UjHozjog = false;
			popup.Closed += HozjogPopup_Closed;
			popup.ShowDialog();
        }

        /// <summary>
        /// The record leaves the list only after HozjogMuv reports success. On failure, it stays
        /// and errmess is shown.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableHozjogRecord aktrec = (EditableHozjogRecord)m_HozjogsView.CurrentItem;
                var errmess = string.Empty;
                if (!dbclient.HozjogMuv(aktrec.Record, 2, ref errmess)) { MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errmess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop); }
                else
                {
                    m_Hozjogs.Remove(aktrec);
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("HozjogRecords"));
						PropertyChanged(this, new PropertyChangedEventArgs("VanHozjog"));
					}

				}
			}
        }


        #endregion

		/// <summary>
		/// Reloads from the database and keeps the same row current by its HozjogKod where it still
		/// exists.
		/// </summary>
		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
            EditableHozjogRecord aktrec = (EditableHozjogRecord)m_HozjogsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }

		/// <summary>
		/// Re-evaluates Torolheto whenever the grid selection moves, since it depends on the
		/// current row's HozjogHaszn.
		/// </summary>
		private void HozjogListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			PropertyChanged(this, new PropertyChangedEventArgs("Torolheto"));
		}
	}
}
