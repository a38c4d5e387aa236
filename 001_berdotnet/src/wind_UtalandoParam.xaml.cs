/*
 * Lists Utalando rows for one year in a grid and lets the user add, edit, view and delete them
 * through UtalandoParamPopup dialogs. The constructor builds a KifejezesKiertekelo with three
 * interpreters that share one BerKifejezesParameter, and that evaluator is handed to every
 * EditableUtalandoRecord the control creates. LoadDataToGrid fills m_Utalandoes and publishes its
 * default collection view as UtalandoRecords, and the view's current item drives every button
 * handler. The add and edit dialogs report back through one Closed handler, while a delete goes to
 * berdataprovider first and removes the row locally only afterwards.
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
	public partial class wind_UtalandoParam : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Default view over m_Utalandoes; its CurrentItem is the selected row that Modosithat and
		/// the edit, view and delete handlers read.
		/// </summary>
		private ICollectionView m_UtalandosView = null;
		private berdataprovider dbclient = null;
		private BerKifejezesKiertekelo.BerKifejezesParameter m_BerPar = null;
		/// <summary>
		/// Evaluator shared by every record created here; it reaches m_BerPar through the three
		/// interpreters registered in the constructor.
		/// </summary>
		private KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;
		private ObservableCollection<EditableUtalandoRecord> m_Utalandoes;
		/// <summary>
		/// Year passed to GetAllUtalando when loading; new rows instead take their Ev from
		/// prgvar.Aktidoszak_id.
		/// </summary>
		private int m_Ev;

		public wind_UtalandoParam(berdataprovider DBClient, int Ev)
		{
			InitializeComponent();
			this.DataContext = this;

			m_Ev = Ev;
			dbclient = DBClient;

			m_BerPar = new BerKifejezesKiertekelo.BerKifejezesParameter(dbclient);
			m_KifKiert = new KifejezesKiertekeloLib.KifejezesKiertekelo(true);
			m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerFunkcioErtelmezo(m_BerPar));
			m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerNevErtelmezo(m_BerPar));
			m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerOtherTokenErtelmezo(m_BerPar));

			// Sets the date to January 1 of the year held in prgvar.Aktidoszak_id;
			// GlobalisValtozoTolt is called only after this assignment.
			m_BerPar.Szamfejtdat = new DateTime(prgvar.Aktidoszak_id, 1, 1);
			m_BerPar.GlobalisValtozoTolt();

			// The collection must exist before LoadDataToGrid clears and refills it; passing null
			// makes the first row current.
			m_Utalandoes = new ObservableCollection<EditableUtalandoRecord>();
			LoadDataToGrid(null);

			if (!prgvar.IsMinovels)
			{
				// Hides the identifier column unless IsMinovels is set.
				UtalandoParamListDataGrid.Columns[0].Visibility = Visibility.Collapsed;
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public ICollectionView UtalandoRecords
		{
		   get {return m_UtalandosView;}
		   set { 
				m_UtalandosView = value;
				// VanUtalando is raised with the view because it is computed from the collection
				// behind it.
				if (this.PropertyChanged != null)
				{
				   this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UtalandoRecords"));
				   this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanUtalando"));
				}
			}
		}

		public bool VanUtalando
		{
		   get
		   {
               // False for a missing or empty collection, so bindings can disable actions that
               // need a row.
               if (m_Utalandoes == null)
                  return false;
               else
			      return m_Utalandoes.Count > 0;
		   }
		}


		/// <summary>
		/// With IsMinovels every row is editable; otherwise only rows with UtalandoAzon of 1000 or
		/// more, e.g. 999 is locked and 1000 is not.
		/// </summary>
		public bool Modosithat
		{
		   get
		   {
		      if (prgvar.IsMinovels)
		         return true;
		      else
		      {
		         if (m_UtalandosView.CurrentItem != null)
			        return ((EditableUtalandoRecord)m_UtalandosView.CurrentItem).UtalandoAzon >= 1000;
			     else
			        return false;
		      }
		   }
		}

		
		private void UjUtalandoParamButton_Click(object sender, RoutedEventArgs e)
		{
			// The new record starts with Ev from prgvar.Aktidoszak_id and the shared evaluator;
			// UjUtalando tells the Closed handler to add it to the list.
			EditableUtalandoRecord rec = new EditableUtalandoRecord(dbclient, m_KifKiert) { Ev = prgvar.Aktidoszak_id };
			UtalandoParamPopup dlg = new UtalandoParamPopup(dbclient, rec);
			dlg.Owner = Window.GetWindow(this);
			dlg.WindowTitle = "Új utalandó adó paraméter sor";
			dlg.UtalandoRecord.UjUtalando = true;

			dlg.Closed += wind_UtalandoParamPopupClosed;
			dlg.ShowDialog();
		}

		private void wind_UtalandoParamPopupClosed(object sender, EventArgs e)
		{
			UtalandoParamPopup UtalandoParamPopup = sender as UtalandoParamPopup;
			if (UtalandoParamPopup != null)
			{
				// Detaches the handler so it runs once per dialog.
				UtalandoParamPopup.Closed -= wind_UtalandoParamPopupClosed;

				// Only a DialogResult of true changes the list; cancel or a null result leaves it
				// as it was.
				if (UtalandoParamPopup.DialogResult.HasValue && UtalandoParamPopup.DialogResult.Value)
				{
					if (UtalandoParamPopup.UtalandoRecord.UjUtalando)
					{
						// A fresh wrapper is built around the dialog's Record, added to the
						// collection and made current.
						EditableUtalandoRecord rec = new EditableUtalandoRecord(dbclient, UtalandoParamPopup.UtalandoRecord.Record, m_KifKiert);
						m_Utalandoes.Add(rec);
						this.UtalandoRecords.MoveCurrentTo(rec);
						if (PropertyChanged != null)
						{
							PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UtalandoRecords"));
							PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanUtalando"));
						}
					}
					else
					{
						// For an edit the dialog worked on the row object taken from the view, so
						// a Refresh redraws it without a reload.
						this.UtalandoRecords.Refresh();
					}
				}
			}
		}

		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			if (m_UtalandosView.CurrentItem != null)
			{
				UtalandoParamPopup dlg = new UtalandoParamPopup(dbclient, (EditableUtalandoRecord)m_UtalandosView.CurrentItem);
				dlg.Owner = Window.GetWindow(this);
				dlg.WindowTitle = "Utalandó adó paraméter sor módosítás";
				dlg.UtalandoRecord.UjUtalando = false;

				dlg.Closed += wind_UtalandoParamPopupClosed;
				dlg.ShowDialog();
			}
		}
		

		private void TorolButton_Click(object sender, RoutedEventArgs e)
		{
			if (m_UtalandosView.CurrentItem != null)
			{
				if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
				{
					EditableUtalandoRecord rec = (EditableUtalandoRecord)m_UtalandosView.CurrentItem;
					String error = String.Empty;
					// UtalandoMuv is called with operation code 2; the row leaves the collection
					// only when it returns true, otherwise its error text is shown.
					if (!dbclient.UtalandoMuv(rec.Record, 2, ref error))
					{
						MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
						return;
					}

					m_Utalandoes.Remove(rec);
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UtalandoRecords"));
						PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanUtalando"));
					}
					
				}
			}
		}
		
		private void LoadDataToGrid(EditableUtalandoRecord aktrec)
		{
			m_Utalandoes.Clear();

			List<Utalando> utalandok = dbclient.GetAllUtalando((short)m_Ev);
			foreach (Utalando utalando in utalandok)
			{
				EditableUtalandoRecord rec = new EditableUtalandoRecord(dbclient, utalando, m_KifKiert);
				m_Utalandoes.Add(rec);
			}

			// GetDefaultView returns the view WPF keeps for this collection; assigning it through
			// the property raises the change notifications.
			this.UtalandoRecords = CollectionViewSource.GetDefaultView(m_Utalandoes);
			this.UtalandoRecords.Refresh();

			if (aktrec == null)
				this.UtalandoRecords.MoveCurrentToFirst();
			else
			{
				// Restores the selection by UtalandoAzon, e.g. a reloaded row with UtalandoAzon
				// 1005 becomes current if aktrec had 1005; with no match the first row is
				// selected.
				bool megvan = false;
				foreach (EditableUtalandoRecord rec in this.UtalandoRecords)
				{
					if (rec.UtalandoAzon == aktrec.UtalandoAzon)
					{
					   this.UtalandoRecords.MoveCurrentTo(rec);
					   megvan = true;
					   break;
					}
				}
				if (!megvan)
					this.UtalandoRecords.MoveCurrentToFirst();
			}
		}

		private void UtalandoParamListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				// Modosithat depends on the current row, so bindings must re-read it whenever the
				// selection changes.
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Modosithat"));
			}
		}

		private void MegnezButton_Click(object sender, RoutedEventArgs e)
		{
			if (m_UtalandosView.CurrentItem != null)
			{
				UtalandoParamPopup dlg = new UtalandoParamPopup(dbclient, (EditableUtalandoRecord)m_UtalandosView.CurrentItem);
				dlg.Owner = Window.GetWindow(this);
				dlg.WindowTitle = "Utalandó adó paraméter sor megtekintése";
				// Opens the current row read-only; no Closed handler is attached, so the list is
				// not touched afterwards.
				dlg.UtalandoRecord.CsakMegnezheto = true;
				dlg.UtalandoRecord.UjUtalando = false;
				dlg.ShowDialog();
			}
		}

  }
}
