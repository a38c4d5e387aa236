/*
 * A WPF user control showing one Dolgkod's Nyilatk25 records in two lists, split by whether
 * NyilatkTorolt has a value. It lets the user add, modify or delete active entries. Adding and
 * modifying open a modal Nyilatk25Popup, whose Closed handler appends the record only for a
 * confirmed new entry. Deleting writes straight to the provider and reloads. LoadDataToGrid is
 * where both lists are rebuilt and the selection is restored by nyilatk_azon.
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
	/// Interaction logic for wind_nyilatk25.xaml
	/// </summary>
	public partial class wind_nyilatk25 : UserControl, INotifyPropertyChanged
	{


		ObservableCollection<EditableNyilatk25Record> m_Nyilatks;

		ICollectionView m_NyilatksView = null;


		/// <summary>
		/// Holds the records whose NyilatkTorolt has a value, exposed through ToroltNyilatkRecords
		/// apart from the active list.
		/// </summary>
		ObservableCollection<EditableNyilatk25Record> m_ToroltNyilatks;
		ICollectionView m_ToroltNyilatksView = null;




		public event PropertyChangedEventHandler PropertyChanged;

		int m_Dolgkod = 0;
		/// <summary>
		/// The constructor always sets this, so the .Value reads when building records have a
		/// value.
		/// </summary>
		DateTime? m_Szuldat = null;

		berdataprovider dbclient = null;


		public wind_nyilatk25(berdataprovider DBClient, int Dolgkod, DateTime szuldat)
		{
			this.InitializeComponent();

			this.DataContext = this;

			dbclient = DBClient;

			m_Nyilatks = new ObservableCollection<EditableNyilatk25Record>();
			m_ToroltNyilatks = new ObservableCollection<EditableNyilatk25Record>();

			m_Dolgkod = Dolgkod;
			m_Szuldat = szuldat;

			LoadDataToGrid(Dolgkod, null);


		}


		/// <summary>
		/// The setter also announces VanNyilatk, which depends on the same list.
		/// </summary>
		public ICollectionView NyilatkRecords
		{
			get { return m_NyilatksView; }
			set
			{

				m_NyilatksView = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("NyilatkRecords"));
					PropertyChanged(this, new PropertyChangedEventArgs("VanNyilatk"));
				}
			}
		}

		public bool VanNyilatk
		{
			get
			{

				if (m_Nyilatks == null) return false;

				return m_Nyilatks.Count > 0;
			}
		}




		public ICollectionView ToroltNyilatkRecords
		{
			get { return m_ToroltNyilatksView; }
			set
			{

				m_ToroltNyilatksView = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("ToroltNyilatkRecords"));
				}
			}
		}




		private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{

			// Only Alt+J and Alt+R are handled, each only while its button is enabled.
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{

				switch (e.SystemKey)
				{

					case Key.J:
						if (UjNyilatkButton.IsEnabled) UjNyilatkButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjNyilatkButton));
						break;

					case Key.R:
						if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
						break;

				}



			}

		}




		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
			// The current item is kept so the reload can reselect the record with the same
			// nyilatk_azon.
			EditableNyilatk25Record anyilatk = (EditableNyilatk25Record)m_NyilatksView.CurrentItem;
			LoadDataToGrid(m_Dolgkod, anyilatk);

		}

		private void LoadDataToGrid(int Dolgkod, EditableNyilatk25Record aktrec)
		{



			// Both lists are cleared so that a reload does not duplicate entries.
			m_Nyilatks.Clear();
			m_ToroltNyilatks.Clear();


			List<Nyilatk25> nyilatkcolletion = dbclient.GetNyilatk25ForDolg(Dolgkod);

			foreach (Nyilatk25 nyilatk in nyilatkcolletion)
			{
				EditableNyilatk25Record nrec = new EditableNyilatk25Record(dbclient, nyilatk.dolg_kod, nyilatk, m_Szuldat.Value);

				// A record with no NyilatkTorolt value goes to the active list, and any other
				// record goes to the second list.
				if (!nrec.NyilatkTorolt.HasValue)
				{
					m_Nyilatks.Add(nrec);
				}
				else
				{
					m_ToroltNyilatks.Add(nrec);
				}

			}





			NyilatkRecords = CollectionViewSource.GetDefaultView(m_Nyilatks);

			NyilatkRecords.Refresh();

			ToroltNyilatkRecords = CollectionViewSource.GetDefaultView(m_ToroltNyilatks);
			ToroltNyilatkRecords.Refresh();

			// Only the active view's current item is set. It is the first record unless one
			// matches aktrec's nyilatk_azon.
			if (aktrec == null) NyilatkRecords.MoveCurrentToFirst();
			else
			{
				bool megvan = false;
				foreach (EditableNyilatk25Record anyilatk in NyilatkRecords)
				{
					if (anyilatk.Record.nyilatk_azon == aktrec.Record.nyilatk_azon)
					{
						NyilatkRecords.MoveCurrentTo(anyilatk);
						megvan = true;
						break;
					}
				}

				if (!megvan) NyilatkRecords.MoveCurrentToFirst();
			}

		}


		private void UjNyilatkButton_Click(object sender, RoutedEventArgs e)
		{
			// The new record is bound to m_Dolgkod and is added to the list only if the popup
			// closes with a true result.
			EditableNyilatk25Record anyilatk = new EditableNyilatk25Record(dbclient, m_Dolgkod, m_Szuldat.Value);

			anyilatk.UjNyilatk = true;

			Nyilatk25Popup wnd = new Nyilatk25Popup(dbclient, anyilatk);
			wnd.Owner = Window.GetWindow(this);
			wnd.WindowTitle = "25 év alatti kedvezmény mellőzése";

			// The handler is attached before ShowDialog, which blocks until the popup closes.
			// NyilatkPopup_Closed then runs for both add and modify.
			wnd.Closed += NyilatkPopup_Closed;
			wnd.ShowDialog();

		}

		private void NyilatkPopup_Closed(object sender, EventArgs e)
		{
			Nyilatk25Popup wnd = sender as Nyilatk25Popup;

			if (wnd != null)
			{
				// Only a new record confirmed with true is appended. A modified record is already
				// in m_Nyilatks. The events are raised by hand because the view is not reassigned
				// here.
				if ((wnd.DialogResult != null) && wnd.DialogResult.Value == true && wnd.NyilatkRecord.UjNyilatk)
				{
					m_Nyilatks.Add(wnd.NyilatkRecord);
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs("NyilatkRecords"));
						PropertyChanged(this, new PropertyChangedEventArgs("VanNyilatk"));
					}
				}
			}

			// Disposes the popup when it implements IDisposable.
			if (wnd is IDisposable)
			{
				(wnd as IDisposable).Dispose();
			}

		}



		private void TorolButton_Click(object sender, RoutedEventArgs e)
		{

			// Nothing happens without a current item.
			if (NyilatkRecords.CurrentItem != null)
			{
				if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
				{

					EditableNyilatk25Record tmpnrec = (EditableNyilatk25Record)m_NyilatksView.CurrentItem;

					string errmsg = string.Empty;
					// The code passes mode 2 for a delete. Success reloads the lists and selects
					// the first record, and failure shows the provider's message.
					if (!dbclient.Nyilatk25Muv(tmpnrec.Record, 2,ref errmsg))
					{
						MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errmsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
					}
					else
					{
						LoadDataToGrid(m_Dolgkod, null);
					}

				}
			}

		}

		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			if (NyilatkRecords.CurrentItem != null)
			{

				EditableNyilatk25Record anyilatk = (EditableNyilatk25Record)NyilatkRecords.CurrentItem;
				// Setting UjNyilatk to false keeps the Closed handler from appending this record a
				// second time.
				anyilatk.UjNyilatk = false;

				Nyilatk25Popup wnd = new Nyilatk25Popup(dbclient, anyilatk);
				wnd.Owner = Window.GetWindow(this);
				wnd.WindowTitle = "25 év alatti kedvezmény mellőzése, korlátozása";

				wnd.Closed += NyilatkPopup_Closed;
				wnd.ShowDialog();

			}
		}


	}
}
