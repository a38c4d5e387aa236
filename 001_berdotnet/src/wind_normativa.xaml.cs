/*
 * A WPF user control that lists the daily normative records for one DolgAlkId and lets the user
 * create, edit, delete and reload them through berdataprovider. The records sit in an observable
 * collection exposed as a collection view, and the grid's current item is mirrored into
 * NormativaRecord, which the edit form binds to. Save and delete first ask the provider which pay
 * runs the change affects and confirm with the user. They then write the record, set status 13 on
 * each affected pay run and reload the grid. Binding validation errors are counted so that
 * Tarolhat can block saving, including through the Alt+T shortcut.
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
	/// Interaction logic for wind_normativa.xaml
	/// </summary>
	public partial class wind_normativa : UserControl, INotifyPropertyChanged
	{


		/// <summary>
		/// Backing list, cleared and refilled on every load; the view in NormativaRecords is the
		/// default view over this same instance.
		/// </summary>
		ObservableCollection<EditableNormativaRecord> m_Normativas;

		/// <summary>
		/// The grid binds to this view; its CurrentItem is the row that modify, delete and refresh
		/// act on.
		/// </summary>
		ICollectionView m_NormativasView = null;


		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Used for every reload and for every new blank record.
		/// </summary>
		int m_DolgAlkId = 0;

		berdataprovider dbclient = null;

		/// <summary>
		/// Number of binding validation errors currently shown: it goes up on Added and down on any
		/// other action.
		/// </summary>
		int m_ErrorCount = 0;

		/// <summary>
		/// Only selects the label text returned by NormativaSzoveg.
		/// </summary>
		string m_Alkminkod = String.Empty;

		/// <summary>
		/// The record the edit form shows: either the grid's current row or a fresh unsaved record.
		/// </summary>
		EditableNormativaRecord m_NormativaRecord = null;



		/// <summary>
		/// The collection must exist before LoadDataToGrid runs, because that method starts by
		/// calling Clear on it.
		/// </summary>
		public wind_normativa(berdataprovider DBClient, int DolgAlkId, string alkminkod)
		{
			this.InitializeComponent();

			// Makes the XAML bindings resolve against the properties of this control.
			this.DataContext = this;

			dbclient = DBClient;

			m_Alkminkod = alkminkod;

			m_Normativas = new ObservableCollection<EditableNormativaRecord>();
			m_DolgAlkId = DolgAlkId;

			LoadDataToGrid(DolgAlkId, null);


		}


		/// <summary>
		/// The setter also raises VanNormativa and NormativaRecord, so bindings on both are read
		/// again after each reload.
		/// </summary>
		public ICollectionView NormativaRecords 
		{ get { return m_NormativasView; } set {
			 
			m_NormativasView = value;
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs("NormativaRecords"));
				PropertyChanged(this, new PropertyChangedEventArgs("VanNormativa"));
				PropertyChanged(this, new PropertyChangedEventArgs("NormativaRecord"));
			}
		} }

		public EditableNormativaRecord NormativaRecord
		{
			get { return m_NormativaRecord; }
			set
			{
				// Reselecting the same record raises no notification.
				if (m_NormativaRecord == value) return;

				m_NormativaRecord = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("NormativaRecord"));

				}
			}
		}

		public bool VanNormativa { get { 

			if (m_Normativas == null) return false;
			
			return m_Normativas.Count > 0; } }


		public string NormativaSzoveg
		{ get {

				// The codes are compared as strings; any other value, including an empty one, gets
				// the generic label.
				if (m_Alkminkod == "46")
				{
					return "Tanulószerződés alapján igénybe vehető napi normatíva:";
				} else if(m_Alkminkod =="120")
				{
					return "Szakképzési munkaszerződés napi normatíva:";
				} else
				{
					return "Napi normatíva:";
				}
			 
		} }


		/// <summary>
		/// True only while no validation error is present.
		/// </summary>
		public bool Tarolhat
		{ get
			{

				return (m_ErrorCount == 0);
			}
		}



		private void UjNormativaButton_Click(object sender, RoutedEventArgs e)
		{


			// UjNormativa set to true makes the save use Rogzites and look up affected pay runs
			// from this record's own start date.
			NormativaRecord = new EditableNormativaRecord(dbclient, m_DolgAlkId);
			NormativaRecord.UjNormativa = true;
			NormativaRecord.InEditMode = true;
			NormativaRecord.BeginEdit();

			NormativaRecord.IsValid();

		}

		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			// With no current row, the click does nothing.
			if (NormativaRecords.CurrentItem != null)
			{

				NormativaRecord = (EditableNormativaRecord)NormativaRecords.CurrentItem;
				// UjNormativa set to false makes the save use Modositas and compare the start date
				// with the one in Cache.
				NormativaRecord.UjNormativa = false;
				NormativaRecord.InEditMode = true;

				NormativaRecord.BeginEdit();

			}
		}

		private void TorolButton_Click(object sender, RoutedEventArgs e)
		{

			// Affected pay runs are looked up from the current row's start date before anything is
			// deleted.
			List<Szfej> szfejtekresin = dbclient.ValtozasAltalBefolyasoltSzamfejtek(((EditableNormativaRecord)m_NormativasView.CurrentItem).DolgAlkId, ((EditableNormativaRecord)m_NormativasView.CurrentItem).Kezddat);

			bool tovabb = true;

			if (szfejtekresin != null && szfejtekresin.Count!=0)
			{
				string szfejeksta = string.Empty;
				foreach(Szfej sztej in szfejtekresin)
				{
					if (szfejeksta != string.Empty) szfejeksta += ",";
					// The dates of the affected runs are joined with commas in yyyy.MM.dd format;
					// for two runs this gives two dates separated by one comma.
					szfejeksta += sztej.fej_datum.ToString("yyyy.MM.dd");
				}

				// This warning appears only when the lookup found pay runs; the plain confirmation
				// below is always asked.
				tovabb = (MessageBox.Show("A  napi normatíva törlése befolyásolja a következő dátummal készült számfejtéseket:" +
					Environment.NewLine + szfejeksta +
					Environment.NewLine + "Amennyiben törli a napi normatíva adatokat kérem számoltassa át a fenti számfejtéseket." +
					Environment.NewLine + "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK);

			}

			if (tovabb)
			{
				if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
				{

					bool hiba = false;

					// The row deleted is the view's current item, the same row the affected
					// pay runs above were looked up from.
					EditableNormativaRecord tmpnrec = (EditableNormativaRecord)m_NormativasView.CurrentItem;

					string errmsg = string.Empty;
					// Operation code 2 is passed to NormativaMuv for the delete.
					if (!dbclient.NormativaMuv(tmpnrec.Record, 2, ref errmsg))
					{
						hiba = true;
					}
					else
					{
						// Each affected run gets fej_hibasszamfejt 13 and is written with SzfejMuv
						// code 1. The loop stops at the first failure, so later runs stay
						// unchanged, and the grid is still reloaded.
						if (szfejtekresin != null && szfejtekresin.Count != 0)
						{
							foreach (Szfej sztej in szfejtekresin)
							{
								sztej.fej_hibasszamfejt = 13;
								if (!dbclient.SzfejMuv(sztej, 1, ref errmsg))
								{
									hiba = true;
									break;
								}
							}
						}

						// Passing null makes the first row current after the reload.
						LoadDataToGrid(m_DolgAlkId, null);
					}

					if (hiba)
					{
						MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errmsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

					}
					else
					{
						MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
					}

				}
			}
		}

		private void FrissitButton_Click(object sender, RoutedEventArgs e)
		{
			// The reload selects the row whose Kezddat matches this one again.
			EditableNormativaRecord anorm = (EditableNormativaRecord)m_NormativasView.CurrentItem;
			LoadDataToGrid(m_DolgAlkId, anorm);

		}


		private void TarolButton_Click(object sender, RoutedEventArgs e)
		{

			string errMessage = string.Empty;
			bool hiba = false;

			// Queried before saving; for an edited record from the earlier of its pre-edit and edited
			// start date, so a start date moved later still reaches the pay runs between the two.
			List<Szfej> szfejtekresin = dbclient.ValtozasAltalBefolyasoltSzamfejtek(m_NormativaRecord.DolgAlkId, (!m_NormativaRecord.UjNormativa && m_NormativaRecord.Cache.kezd_dat < m_NormativaRecord.Kezddat) ? m_NormativaRecord.Cache.kezd_dat : m_NormativaRecord.Kezddat);

			bool tovabb = true;

			if (szfejtekresin != null && szfejtekresin.Count != 0)
			{
				string szfejeksta = string.Empty;
				foreach (Szfej sztej in szfejtekresin)
				{
					if (szfejeksta != string.Empty) szfejeksta += ",";
					szfejeksta += sztej.fej_datum.ToString("yyyy.MM.dd");
				}

				tovabb = (MessageBox.Show("A napi normatíva Ön által végre hajtott módosítása befolyásolja a következő dátummal készült számfejtéseket:" +
					Environment.NewLine + szfejeksta +
					Environment.NewLine + "Amennyiben letárolja a módosításokat kérem frissítse számoltassa át a fenti számfejtéseket." +
					Environment.NewLine + "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK);

			}

			if (tovabb)
			{

                // The operation code comes from UjNormativa: Rogzites for a new record and
                // Modositas for an edited one.
                if (dbclient.NormativaMuv(m_NormativaRecord.Record, m_NormativaRecord.UjNormativa ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errMessage))
                {

					if (szfejtekresin != null && szfejtekresin.Count != 0)
					{
						foreach(Szfej sztej in szfejtekresin)
						{
							sztej.fej_hibasszamfejt = 13;
							if(!dbclient.SzfejMuv(sztej,1,ref errMessage))
							{
								hiba = true;
								break;
							}
						}
					}

					// Edit mode ends only after a successful write; the reload then moves the
					// current row back to the saved record's start date, even if flagging a pay
					// run failed.
					m_NormativaRecord.InEditMode = false;
					m_NormativaRecord.EndEdit();
					LoadDataToGrid(m_DolgAlkId, m_NormativaRecord);
				}
				else
				{
					


					// A failed write leaves the record in edit mode, so the user can retry or
					// cancel.
					hiba = true;

				}



				if (!hiba)
				{
					MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
				}
				else
				{
					MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errMessage, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

				}
			}
			else
			{
				// Declining the confirmation throws away the edits instead of keeping the form
				// open.
				m_NormativaRecord.InEditMode = false;
				m_NormativaRecord.CancelEdit();

			}
		}

		/// <summary>
		/// Rebuilds the list from the provider and wraps each Normativa in an editable record. It
		/// then restores the selection by matching Kezddat with aktrec; if nothing matches, or
		/// aktrec is null, the first row is selected.
		/// </summary>
		private void LoadDataToGrid(int DolgAlkId, EditableNormativaRecord aktrec)
		{



			m_Normativas.Clear();



			List<Normativa> normacolletion = dbclient.GetAllNormativaForDolgAlk(DolgAlkId);

			foreach (Normativa norma in normacolletion)
			{
				EditableNormativaRecord nrec = new EditableNormativaRecord(dbclient, norma);
				m_Normativas.Add(nrec);

			}


		

			// Assigning the property raises the three change notifications.
			NormativaRecords = CollectionViewSource.GetDefaultView(m_Normativas);
			
			NormativaRecords.Refresh();

			if (aktrec == null) NormativaRecords.MoveCurrentToFirst();
			else
			{
				bool megvan = false;
				foreach (EditableNormativaRecord anrec in NormativaRecords)
				{
					// Only the start date is compared, so the first row with an equal Kezddat is
					// selected.
					if (anrec.Kezddat == aktrec.Kezddat)
					{
						NormativaRecords.MoveCurrentTo(anrec);
						megvan = true;
						break;
					}
				}

				if (!megvan) NormativaRecords.MoveCurrentToFirst();
			}



            // An empty list leaves no current item, so the form gets a blank record instead of
            // null.
            if ((EditableNormativaRecord)NormativaRecords.CurrentItem != null)
            {

                NormativaRecord = (EditableNormativaRecord)NormativaRecords.CurrentItem;
            }
            else
            {
                NormativaRecord = new EditableNormativaRecord(dbclient, m_DolgAlkId);
            }

        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
		{

			m_NormativaRecord.InEditMode = false;
			m_NormativaRecord.CancelEdit();

		}

		/// <summary>
		/// Alt shortcuts: with Alt held, WPF reports the key in SystemKey rather than Key.
		/// Modifiers must be exactly Alt, so Alt+Shift matches nothing.
		/// </summary>
		private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{

			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{

				switch (e.SystemKey)
				{

					case Key.T:
						// Saving also requires Tarolhat, so an error in the form blocks Alt+T even
						// when the button is enabled.
						if (TarolButton.IsEnabled)
						{

							if (Tarolhat)
								TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));

						}
						break;

					case Key.S:
						if (MegsemButton.IsEnabled)
						{

							MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
						}
						break;

					case Key.J:
						// Each shortcut raises the button's Click event, so the same handler runs
						// as for a mouse click, and only when the button is enabled.
						if (UjNormativaButton.IsEnabled) UjNormativaButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjNormativaButton));
						break;

					case Key.M:
						if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
						break;

					case Key.R:
						if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
						break;

				}



			}

		}

		/// <summary>
		/// Keeps m_ErrorCount in step with the binding validation errors and tells bindings to read
		/// Tarolhat again.
		/// </summary>
		private void Validation_Error(object sender, ValidationErrorEventArgs e)
		{

			if (e.Action == ValidationErrorEventAction.Added)
				m_ErrorCount++;
			else
				m_ErrorCount--;

			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));

		}

		private void NormativaDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// CurrentItem can be null when nothing is selected, and NormativaRecord then becomes
			// null as well.
			NormativaRecord = (EditableNormativaRecord)NormativaRecords.CurrentItem;
		}
	}
}
