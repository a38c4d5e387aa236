/*
 * Runs a two-level master/detail editor. The master grid lists the records from
 * dbclient.GetAllUjEValt, and the detail grid lists the value records for the master's current
 * item, fetched by its VNev. Each list is an ObservableCollection shown through its default
 * ICollectionView. The control is its own DataContext, so bindings reach UjEvaltRecords,
 * EvaltErvRecords and the VanUjEvalt/VanEvaltErv flags. LoadDataToGrid fills the master, chooses a
 * current item and then calls LoadDataToErvGrid, and each selection change reloads the detail.
 * Adds and edits go through modal popups whose Closed handlers merge the result back, while
 * deletes call dbclient directly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Data;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace berdotnet
{
	public partial class wind_ujegyebpar : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Passed in by the constructor and handed on to every record wrapper and popup created
		/// here.
		/// </summary>
		private berdataprovider dbclient = null;
		private ObservableCollection<EditableUjEvaltRecord> m_UjEvalts;
		private ObservableCollection<EditableUjEValtErvRecord> m_EvaltErvs;
		/// <summary>
		/// Null until a load assigns them; m_EvaltErvsView stays null while no master item has been
		/// current, because LoadDataToErvGrid only runs for one.
		/// </summary>
		private ICollectionView m_UjEvaltsView = null;
		private ICollectionView m_EvaltErvsView = null;

		public wind_ujegyebpar(berdataprovider DBClient)
		{
			InitializeComponent();
			// Bindings in the markup resolve against this control's own properties.
			this.DataContext = this;

			dbclient = DBClient;
			m_UjEvalts = new ObservableCollection<EditableUjEvaltRecord>();
			m_EvaltErvs = new ObservableCollection<EditableUjEValtErvRecord>();
			LoadDataToGrid(null);		
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The setter also raises VanUjEvalt, because assigning a view is how a reload tells the UI
		/// that the count may have changed.
		/// </summary>
		public ICollectionView UjEvaltRecords
		{
		   get {return m_UjEvaltsView;}
		   set { 
				m_UjEvaltsView = value;
				if (this.PropertyChanged != null)
				{
				   this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UjEvaltRecords"));
				   this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanUjEvalt"));
				}
			 
		}
		}
		public ICollectionView EvaltErvRecords
		{
		   get {return m_EvaltErvsView;}
		   set { 
				m_EvaltErvsView = value;
				if (this.PropertyChanged != null)
				{
				   this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EvaltErvRecords"));
				   this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanEvaltErv"));
				}
			}
		}


		/// <summary>
		/// Computed from the collection rather than stored, so the UI only sees a new value when
		/// some code raises PropertyChanged for it.
		/// </summary>
		public bool VanUjEvalt
		{
		   get
		   {
               if (m_UjEvalts == null)
                  return false;
               else
			      return m_UjEvalts.Count > 0;
		   }
		}
		
		public bool VanEvaltErv
		{
		   get
		   {
               if (m_EvaltErvs == null)
                  return false;
               else
			      return m_EvaltErvs.Count > 0;
		   }
		}
		
		
		/// <summary>
		/// Read from prgvar.IsMinovels on each binding request; no change notification is ever
		/// raised for it.
		/// </summary>
		public Visibility Minovels
		{
		   get
		   {
		      if (prgvar.IsMinovels)
	             return Visibility.Visible;
	          else
		         return Visibility.Collapsed;
		   }
		}


		/// <summary>
		/// Rebuilds the master list and restores the selection. With aktrec null the first item
		/// becomes current. Otherwise the item whose VNev equals aktrec.VNev becomes current,
		/// falling back to the first when none matches. Matching uses VNev because Clear discarded
		/// the old wrapper objects.
		/// </summary>
		private void LoadDataToGrid(EditableUjEvaltRecord aktrec)
		{
			m_UjEvalts.Clear();

			List<UjEValt> evaltak = dbclient.GetAllUjEValt();
			foreach (UjEValt evalt in evaltak)
			{
				EditableUjEvaltRecord rec = new EditableUjEvaltRecord(dbclient,evalt);
				m_UjEvalts.Add(rec);
			}

			// GetDefaultView returns the same cached view for the same collection, so this
			// assignment mainly serves to raise the notifications.
			this.UjEvaltRecords = CollectionViewSource.GetDefaultView(m_UjEvalts);
			this.UjEvaltRecords.Refresh();

			if (aktrec == null)
			    this.UjEvaltRecords.MoveCurrentToFirst();
			else
			{
				bool megvan = false;
				foreach (EditableUjEvaltRecord rec in this.UjEvaltRecords)
				{
					if (rec.VNev == aktrec.VNev)
					{
					   this.UjEvaltRecords.MoveCurrentTo(rec);
					   megvan = true;
					   break;
					}
				}
				if (!megvan)
					this.UjEvaltRecords.MoveCurrentToFirst();
			}
			
			// With an empty master list nothing is current, and the detail list keeps whatever it
			// held before.
			EditableUjEvaltRecord akteval = (EditableUjEvaltRecord)this.UjEvaltRecords.CurrentItem;
			if (akteval != null)
			{
				LoadDataToErvGrid(akteval.VNev);
			}

		}
		
		/// <summary>
		/// Replaces the detail list with the values stored for vnev, then reassigns the view so
		/// VanEvaltErv is raised again.
		/// </summary>
		private void LoadDataToErvGrid(string vnev)
		{
			m_EvaltErvs.Clear();
			
			List<UjEValtErv> evaltak = dbclient.GetAllErvForUjEvalt(vnev);
			foreach (UjEValtErv evalt in evaltak)
			{
				EditableUjEValtErvRecord rec = new EditableUjEValtErvRecord(dbclient,evalt);
				m_EvaltErvs.Add(rec);
			}

			this.EvaltErvRecords = CollectionViewSource.GetDefaultView(m_EvaltErvs);
			this.EvaltErvRecords.Refresh();
		}

		private void UjEvaltListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Reads the view's current item rather than e, relying on the grid keeping the current
			// item in step with its selection.
			EditableUjEvaltRecord akteval = (EditableUjEvaltRecord)m_UjEvaltsView.CurrentItem;
			if (akteval != null)
			{
				LoadDataToErvGrid(akteval.VNev);
			}
		}

		private void UjButton_Click(object sender, RoutedEventArgs e)
		{
			// A fresh wrapper marked as new tells the shared Closed handler to add it rather than
			// just refresh.
			UjEvaltPopup dlg = new UjEvaltPopup(dbclient, new EditableUjEvaltRecord(dbclient));
			dlg.Owner = Window.GetWindow(this);
			dlg.WindowTitle = "Új egyéb paraméter";
			dlg.UjEvaltRecord.UjUjEValt = true;

			dlg.Closed += UjEvaltPopup_Closed;
			dlg.ShowDialog();
		}

		private void UjEvaltPopup_Closed(object sender, EventArgs e)
		{
			// Only a true DialogResult counts; a cancel or window close gives false or null and
			// changes nothing. A new record is rewrapped from the popup's Record and made current.
			// An edit passed in the grid's own object, so a Refresh is enough to redraw it.
			UjEvaltPopup UjEvaltPopup = sender as UjEvaltPopup;
			if (UjEvaltPopup != null)
			{
				// Detached so the closed popup keeps no reference to this control.
				UjEvaltPopup.Closed -= UjEvaltPopup_Closed;

				if (UjEvaltPopup.DialogResult.HasValue && UjEvaltPopup.DialogResult.Value)
				{
					if (UjEvaltPopup.UjEvaltRecord.UjUjEValt)
					{
						EditableUjEvaltRecord rec = new EditableUjEvaltRecord(dbclient, UjEvaltPopup.UjEvaltRecord.Record);
						m_UjEvalts.Add(rec);
						this.UjEvaltRecords.MoveCurrentTo(rec);
						if (PropertyChanged != null)
						{
							PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UjEvaltRecords"));
							PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanUjEvalt"));
						}
					}
					else
					{
						this.UjEvaltRecords.Refresh();
					}
				}
			}
		}
		
		private void UjErvButton_Click(object sender, RoutedEventArgs e)
		{
			// The button is enabled only while the list is non-empty, but the current item is
			// still re-checked.
			EditableUjEvaltRecord akteval = (EditableUjEvaltRecord)m_UjEvaltsView.CurrentItem;
			if (akteval == null)
				return;
			UjEvaltErvPopup dlg = new UjEvaltErvPopup(dbclient, new EditableUjEValtErvRecord(dbclient));
			// Ties the new value to the current master item before the popup opens.
			dlg.UjEvaltErvRecord.VNev = akteval.VNev;
			dlg.Owner = Window.GetWindow(this);
			dlg.WindowTitle = "Új érték megadása";
			dlg.UjEvaltErvRecord.UjErv = true;

			dlg.Closed += UjEvaltErvPopup_Closed;
			dlg.ShowDialog();
		}

		private void UjEvaltErvPopup_Closed(object sender, EventArgs e)
		{
			UjEvaltErvPopup UjEvaltErvPopup = sender as UjEvaltErvPopup;
			if (UjEvaltErvPopup != null)
			{
				UjEvaltErvPopup.Closed -= UjEvaltErvPopup_Closed;

				if (UjEvaltErvPopup.DialogResult.HasValue && UjEvaltErvPopup.DialogResult.Value)
				{
					// Edits passed in the grid's own object, so only new values are added to the
					// list.
					if (UjEvaltErvPopup.UjEvaltErvRecord.UjErv)
					{
						m_EvaltErvs.Add(UjEvaltErvPopup.UjEvaltErvRecord);
						PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanEvaltErv"));
					}				
				}
			}
		}

		private void ErvModositButton_Click(object sender, RoutedEventArgs e)
		{
			// The detail view can still be null if no master item has ever been current.
			if (m_UjEvaltsView.CurrentItem != null && m_EvaltErvsView != null && m_EvaltErvsView.CurrentItem != null)
			{
				UjEvaltErvPopup dlg = new UjEvaltErvPopup(dbclient, (EditableUjEValtErvRecord)m_EvaltErvsView.CurrentItem);
				dlg.Owner = Window.GetWindow(this);
				dlg.WindowTitle = "Érték módosítása";
				dlg.UjEvaltErvRecord.UjErv = false;

				dlg.Closed += UjEvaltErvPopup_Closed;
				dlg.ShowDialog();
			}
		}
		
		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			if (m_UjEvaltsView.CurrentItem != null)
			{
				UjEvaltPopup dlg = new UjEvaltPopup(dbclient, (EditableUjEvaltRecord)m_UjEvaltsView.CurrentItem);
				dlg.Owner = Window.GetWindow(this);
				dlg.WindowTitle = "Egyéb paraméter módosítás";
				dlg.UjEvaltRecord.UjUjEValt = false;

				dlg.Closed += UjEvaltPopup_Closed;
				dlg.ShowDialog();
			}
		}

		private void TorolButton_Click(object sender, RoutedEventArgs e)
		{
			EditableUjEvaltRecord rec = (EditableUjEvaltRecord)m_UjEvaltsView.CurrentItem;
			if (rec != null)
			{
				// Deletion is refused while values are still stored for the record; this check
				// runs before the confirmation so the user is not asked in vain.
				if (dbclient.VanErvUjEvalthoz(rec.VNev))
				{
					MessageBox.Show("Az egyéb paraméter már nem törölhető mert van érvényes érték rögzítve hozzá!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
					return;
				}
				
				if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
				{
					String error = String.Empty;
					// Called with 2 as the operation argument. The list changes only when it
					// returns true; otherwise the error text it filled in is shown.
					if (!dbclient.UjEvaltMuv(rec.Record, 2, ref error))
					{
						MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
						return;
					}

					m_UjEvalts.Remove(rec);
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UjEvaltRecords"));
						PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanUjEvalt"));
					}

				}
			}
		}

		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
			EditableUjEvaltRecord rec = (EditableUjEvaltRecord)m_UjEvaltsView.CurrentItem;
			// Passes the current item so the reload can reselect it by VNev.
			LoadDataToGrid(rec);
		}
		
		/// <summary>
		/// Deletes the current value record with no dependency check; the list and VanEvaltErv
		/// change only after UjEValtErvMuv returns true.
		/// </summary>
		private void ErvTorolButton_Click(object sender, RoutedEventArgs e)
		{
			EditableUjEValtErvRecord rec = (EditableUjEValtErvRecord)m_EvaltErvsView.CurrentItem;
			if (rec != null)
			{
				if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
				{
					String error = String.Empty;
					if (!dbclient.UjEValtErvMuv(rec.Record, 2, ref error))
					{
						MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
						return;
					}

					m_EvaltErvs.Remove(rec);
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EvaltErvRecords"));
						PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanEvaltErv"));
					}
				}
			}
		}


  }
}
