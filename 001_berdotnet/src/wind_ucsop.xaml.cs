/*
 * Shows the transfer groups ("utalás csoport") from the data provider in a grid, and lets the user
 * search, reload, add and edit them. The records are wrapped in editable objects, kept in an
 * observable collection and exposed through its default collection view, which tracks the current
 * record. The add and edit buttons open a modal popup. When the popup closes, its handler adds the
 * new record or refreshes the view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    public partial class wind_ucsop : UserControl, INotifyPropertyChanged
    {
        private ObservableCollection<EditableUtalasCsoportRecord> m_Ucsops;

        private ICollectionView m_UcsopView = null;

		private berdataprovider dbclient = null;

		public event PropertyChangedEventHandler PropertyChanged;

		public wind_ucsop(berdataprovider DBClient)
		{
			InitializeComponent();

			// Binding against the control itself lets the XAML use UcsopRecords, VanUcsop,
			// Keresett and KeresSzoveg directly.
			DataContext = this;

			dbclient = DBClient;

			m_Ucsops = new ObservableCollection<EditableUtalasCsoportRecord>();
			// The grid is filled at construction, so dbclient must be assigned before this call.
			LoadDataToGrid(null);
		}

		public ICollectionView UcsopRecords
		{
			get
			{
				return m_UcsopView;
			}
			set
			{
				m_UcsopView = value;

				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("UcsopRecords"));
					// VanUcsop has no setter of its own, so its change is announced whenever the
					// view is replaced or a record is added.
					PropertyChanged(this, new PropertyChangedEventArgs("VanUcsop"));
				}
			}
		}

		public bool VanUcsop
		{
			get
			{
				if (m_Ucsops == null)
					return false;
				else
					return m_Ucsops.Count > 0;
			}
		}

		private bool m_KivalasztasbolHivva = false;
		public bool KivalasztasbolHivva
		{
			get
			{
				return m_KivalasztasbolHivva;
			}
			set
			{
				m_KivalasztasbolHivva = value;

				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("KivalasztasbolHivva"));
				}
			}
		}

		private string m_Keresett = string.Empty;

		public string Keresett
		{
			get
			{
				return m_Keresett;
			}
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
				return "Keresés az utalás csoportra";
			}
		}

		/// <summary>
		/// Rebuilds the list from the database and puts the cursor back on the record whose
		/// UcsopKod matches aktrec, or on the first record if there is no match or aktrec is null.
		/// </summary>
		private void LoadDataToGrid(EditableUtalasCsoportRecord aktrec)
		{
			m_Ucsops.Clear();

			List<Utalascsop> ucsoplist = dbclient.GetAllUcsop();
			foreach (Utalascsop rec in ucsoplist)
			{
				EditableUtalasCsoportRecord new_row = new EditableUtalasCsoportRecord(dbclient, rec);
				m_Ucsops.Add(new_row);
			}

			// Reassigning the view runs the setter, which tells the bindings to re-read the list
			// and the VanUcsop flag.
			UcsopRecords = CollectionViewSource.GetDefaultView(m_Ucsops);

			UcsopRecords.Refresh();

			if (aktrec == null)
				UcsopRecords.MoveCurrentToFirst();
			else
			{
				bool megvanaz = false;
				foreach (EditableUtalasCsoportRecord crecaw in UcsopRecords)
				{
					if (crecaw.UcsopKod == aktrec.UcsopKod)
					{
						UcsopRecords.MoveCurrentTo(crecaw);
						megvanaz = true;
						break;
					}
				}

				if (!megvanaz)
					UcsopRecords.MoveCurrentToFirst();
			}

		}

		private void UjUtlasCsoportButton_Click(object sender, RoutedEventArgs e)
		{
			// The popup starts with a fresh, empty record, and UjUcsop makes the closed handler
			// add it to the list.
			UcsopPopup frmx = new UcsopPopup(dbclient, new EditableUtalasCsoportRecord(dbclient));
			frmx.Owner = Window.GetWindow(this);

			frmx.WindowTitle = "Új utalás csoport";
			frmx.UcsopRecord.UjUcsop = true;

			frmx.Closed += new EventHandler(UcsopPopup_Closed);
			frmx.ShowDialog();
		}

		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			// Edits the current record object in place, so closing the popup only needs a refresh.
			UcsopPopup frmx = new UcsopPopup(dbclient, (EditableUtalasCsoportRecord)m_UcsopView.CurrentItem);
			frmx.Owner = Window.GetWindow(this);

			frmx.WindowTitle = "Utalás csoport módosítás";
			frmx.UcsopRecord.UjUcsop = false;

			frmx.Closed += new EventHandler(UcsopPopup_Closed);
			frmx.ShowDialog();
		}

		private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			string ujszov = (sender as TextBox).Text;

			if (ujszov != "")
			{
				foreach (EditableUtalasCsoportRecord c in UcsopRecords)
				{
					// Compares case-insensitively against the name's prefix of the same length.
					// For example, "ab" matches "Abc", but "ab" does not match a one-character
					// name "A".
					if (c.UcsopNev.Substring(0, Math.Min(ujszov.Length, c.UcsopNev.Length)).ToUpper() == ujszov.ToUpper())
					{
						UcsopRecords.MoveCurrentTo(c);
						// Scrolls to the grid's SelectedItem, which is the found record only while
						// the grid follows the view's current item.
						UtalasCsoportListDataGrid.ScrollIntoView(UtalasCsoportListDataGrid.SelectedItem);
						break;
					}
				}
			}
		}

		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
			// The current record is captured first because LoadDataToGrid clears the collection.
			EditableUtalasCsoportRecord aktrecord = (EditableUtalasCsoportRecord)m_UcsopView.CurrentItem;

			LoadDataToGrid(aktrecord);
		}

		private void UcsopPopup_Closed(object sender, EventArgs e)
		{
			UcsopPopup frmx = sender as UcsopPopup;

			if (frmx != null)
			{
				// Detaching the handler stops the closed popup from keeping a reference to this
				// control.
				frmx.Closed -= new EventHandler(UcsopPopup_Closed);

				// A null or false DialogResult means the dialog was cancelled, so nothing changes.
				if (frmx.DialogResult.HasValue && frmx.DialogResult.Value)
				{
					if (frmx.UcsopRecord.UjUcsop)
					{
						EditableUtalasCsoportRecord new_record = new EditableUtalasCsoportRecord(dbclient, frmx.UcsopRecord.Record);

						m_Ucsops.Add(new_record);
						UcsopRecords.MoveCurrentTo(new_record);

						if (PropertyChanged != null)
						{
							PropertyChanged(this, new PropertyChangedEventArgs("UcsopRecords"));
							PropertyChanged(this, new PropertyChangedEventArgs("VanUcsop"));
						}
					}
					else
					{
						UcsopRecords.Refresh();
					}
				}
			}
		}
	}
}
