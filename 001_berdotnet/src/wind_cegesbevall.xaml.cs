/*
 * Lists the Adobev records of one dolgkod in a grid sorted by Ev, newest year first, and edits the
 * selected one through AdoBevallRecord, which is bound via DataContext. LoadDataToGrid refills the
 * collection, resets the sort on the shared default view and chooses the current item, falling
 * back to a new record for the current period when the list is empty. Modification runs BeginEdit,
 * storing ends with EndEdit and a reload that reselects the same year, and cancel calls
 * CancelEdit. Storing picks which operation code to send to AdoBevMuv, or whether to call it at
 * all, from CegesBevall and whether that year already exists.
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
	/// Interaction logic for wind_cegesbevall.xaml
	/// </summary>
	public partial class wind_cegesbevall : UserControl, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		private ObservableCollection<EditableAdobevallasRecord> m_AdoBevalls;
		private int m_DolgKod = 0;
		private berdataprovider dbclient = null;

		private ICollectionView m_AdoBevallsView = null;


		private EditableAdobevallasRecord m_AdoBevallRecord = null;


		public wind_cegesbevall(berdataprovider DBClient, int dolgkod)
		{
			InitializeComponent();
			this.DataContext = this;

			dbclient = DBClient;
			m_DolgKod = dolgkod;
			m_AdoBevalls = new ObservableCollection<EditableAdobevallasRecord>();
			LoadDataToGrid(dolgkod, null);
		}

		/// <summary>
		/// Alt+T, Alt+S and Alt+M raise the matching button's Click only when it is enabled; with
		/// Alt held, the letter arrives in SystemKey.
		/// </summary>
		private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				switch (e.SystemKey)
				{
					case Key.T:
						if (TarolButton.IsEnabled)
						{
							TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
						}
						break;
					case Key.S:
						if (MegsemButton.IsEnabled)
						{
							MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
						}
						break;
					case Key.M:
						if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
						break;
				}
			}
		}

		/// <summary>
		/// Replacing the view also notifies VanAdoBevall and AdoBevallRecord, so their bindings
		/// re-read after each reload.
		/// </summary>
		public ICollectionView AdoBevallRecords
		{
			get { return m_AdoBevallsView; }
			set
			{
				m_AdoBevallsView = value;
				// Signal that the ICV property has been changed.
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("AdoBevallRecords"));
					PropertyChanged(this, new PropertyChangedEventArgs("VanAdoBevall"));
					PropertyChanged(this, new PropertyChangedEventArgs("AdoBevallRecord"));
				}
			}
		}

		public EditableAdobevallasRecord AdoBevallRecord
		{
			get { return m_AdoBevallRecord; }
			set
			{
				// Assigning the record already held raises no notification.
				if (m_AdoBevallRecord == value) return;
				m_AdoBevallRecord = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("AdoBevallRecord"));
				}
			}
		}

		public bool VanAdoBevall
		{
			get
			{
				if (m_AdoBevalls == null) return false;
				else return (m_AdoBevalls.Count > 0);
			}
		}

		private void AdoBevallDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (AdoBevallRecords.CurrentItem != null)
			{
				AdoBevallRecord = (EditableAdobevallasRecord)AdoBevallRecords.CurrentItem;
			}
		}

		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			if (AdoBevallRecords.CurrentItem != null)
			{
				AdoBevallRecord = (EditableAdobevallasRecord)AdoBevallRecords.CurrentItem;
				AdoBevallRecord.InEditMode = true;
				AdoBevallRecord.BeginEdit();
			}
		}

		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{
			string err_msg = string.Empty;
			bool bRet = true;
			// Asks dbclient whether a record for this dolgkod and year already exists; the answer
			// selects the operation code below.
			bool bEvanlevo = dbclient.AdobevDolgEvExists(m_DolgKod, m_AdoBevallRecord.Ev);
			// CegesBevall 1 or 2 sends code 1 when the year exists and 0 when it does not; any
			// other value sends code 2, but only if the year exists. For example, CegesBevall 0
			// with no existing year makes no call, so bRet stays true and the success message is
			// shown.
			if (m_AdoBevallRecord.CegesBevall == 1 || m_AdoBevallRecord.CegesBevall == 2)
			{
				bRet = dbclient.AdoBevMuv(m_AdoBevallRecord.Record, bEvanlevo ? (short)1 : (short)0, ref err_msg);
			}
			else
			{
				if (bEvanlevo)
				{
					bRet = dbclient.AdoBevMuv(m_AdoBevallRecord.Record, 2, ref err_msg);
				}
			}
			if (!bRet)
			{
				MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + err_msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			else
			{
				MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
				// After success the edit is closed and the grid reloaded, reselecting the record
				// with the same bevall_ev.
				m_AdoBevallRecord.InEditMode = false;
				m_AdoBevallRecord.EndEdit();
				LoadDataToGrid(m_DolgKod, m_AdoBevallRecord);
			}
		}

		private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{
			// Only the edit is cancelled; the selection and AdoBevallRecord are left as they are.
			m_AdoBevallRecord.InEditMode = false;
			m_AdoBevallRecord.CancelEdit();
		}

		private void LoadDataToGrid(int DolgKod, EditableAdobevallasRecord aktrec)
		{
			m_AdoBevalls.Clear();
			List<Adobev> bevallasok = dbclient.GetAdobevForDolg(DolgKod);

			foreach (Adobev adobev in bevallasok)
			{
				EditableAdobevallasRecord er = new EditableAdobevallasRecord(dbclient, adobev);
				m_AdoBevalls.Add(er);
			}

			AdoBevallRecords = CollectionViewSource.GetDefaultView(m_AdoBevalls);
			// The default view is the same object on every reload, so the old sort is cleared
			// before Ev descending is added, keeping a single sort key.
			AdoBevallRecords.SortDescriptions.Clear();
			AdoBevallRecords.SortDescriptions.Add(new SortDescription("Ev", ListSortDirection.Descending));
			AdoBevallRecords.Refresh();
			if (aktrec == null) AdoBevallRecords.MoveCurrentToFirst();
			else
			{
				bool bFound = false;
				// Walks the sorted view and matches on year, because the wrappers are new objects
				// after each load.
				foreach (EditableAdobevallasRecord rec in AdoBevallRecords)
				{
					if (rec.Record.bevall_ev == aktrec.Record.bevall_ev)
					{
						AdoBevallRecords.MoveCurrentTo(rec);
						bFound = true;
						break;
					}
				}
				if (!bFound) AdoBevallRecords.MoveCurrentToFirst();
			}
			// An empty list leaves no current item, so a new record is built from m_DolgKod and
			// prgvar.Aktidoszak_id.
			if ((EditableAdobevallasRecord)AdoBevallRecords.CurrentItem != null)
			{
				AdoBevallRecord = (EditableAdobevallasRecord)AdoBevallRecords.CurrentItem;
			}
			else
			{
				AdoBevallRecord = new EditableAdobevallasRecord(dbclient, m_DolgKod, (int)prgvar.Aktidoszak_id);
			}
		}

		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
			// Reloads while keeping the current year selected; with no current item, jrec is null
			// and the first row becomes current.
			EditableAdobevallasRecord jrec = (EditableAdobevallasRecord)m_AdoBevallsView.CurrentItem;
			LoadDataToGrid(m_DolgKod, jrec);
		}

	}
}
