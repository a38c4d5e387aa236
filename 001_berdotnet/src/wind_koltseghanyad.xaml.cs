/*
 * Lists the KoltsegHanyad records of one DolgAlkId in a WPF user control and lets the user add,
 * edit, delete and save them through dbclient. Every load goes through LoadDataToGrid, which
 * refills the shared collection, resets the view and picks the current record. The
 * KoltsegHanyadRecords setter then announces the properties that depend on the list. The button
 * handlers put a new or the selected EditableKoltsegHanyadRecord into edit mode with BeginEdit,
 * and TarolButton_Click or MegsemButton_Click ends it. After a successful save or delete,
 * dbclient.SzfejSetHibas is called with the record's DolgAlkId and ErvKezd.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet
{
	public partial class wind_koltseghanyad : UserControl, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// LoadDataToGrid clears and refills this one instance and never replaces it, so the
		/// default view obtained for it stays tied to it.
		/// </summary>
		private ObservableCollection<EditableKoltsegHanyadRecord> m_KoltsegHanyads;
		private ICollectionView m_KoltsegHanyadsView = null;
		private int m_DolgAlkId = 0;
		private berdataprovider dbclient = null;
		/// <summary>
		/// Net count of validation errors kept by Validation_Error; Tarolhat is true only while it
		/// is zero.
		/// </summary>
		private int m_ErrorCount = 0;
		/// <summary>
		/// When this has no value, KoltsegHanyadTorolheto is always false.
		/// </summary>
		private DateTime? m_Belepdat;
        private EditableKoltsegHanyadRecord m_KoltsegHanyadRecord = null;

		public wind_koltseghanyad(berdataprovider DBClient, int DolgAlkId, DateTime? belepedat)
		{
			this.InitializeComponent();

			// Bindings resolve against this control's own properties.
			this.DataContext = this;

			dbclient = DBClient;

			m_KoltsegHanyads = new ObservableCollection<EditableKoltsegHanyadRecord>();
			m_DolgAlkId = DolgAlkId;
			m_Belepdat = belepedat;
			// A null current record means the first loaded row becomes current.
			LoadDataToGrid(DolgAlkId, null);
		}

        public ICollectionView KoltsegHanyadRecords
		{
			get { return m_KoltsegHanyadsView; }
			set
			{
				this.m_KoltsegHanyadsView = value;
				// VanKoltsegHanyad, KoltsegHanyadRecord and RogzitoLatszik are announced too,
				// because each reads the collection or the current record that a reload replaces.
				if (PropertyChanged != null)
				{
                    PropertyChanged(this, new PropertyChangedEventArgs("KoltsegHanyadRecords"));
					PropertyChanged(this, new PropertyChangedEventArgs("VanKoltsegHanyad"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KoltsegHanyadRecord"));
					PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
				}
			}
		}

		public bool RogzitoLatszik
		{
			get
			{
				// The input panel stays visible once any entry exists. With an empty list, it is
				// shown only while a new entry is being typed. The record is null while the grid is
				// rebuilt.
				return VanKoltsegHanyad || (m_KoltsegHanyadRecord != null && m_KoltsegHanyadRecord.InEditMode);
			}
		}

        public EditableKoltsegHanyadRecord KoltsegHanyadRecord
		{
			get { return m_KoltsegHanyadRecord; }
			set
			{
                // Assigning the same instance raises no notice.
                if (m_KoltsegHanyadRecord == value) return;
                m_KoltsegHanyadRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KoltsegHanyadRecord"));
                }
			}
		}

		public bool VanKoltsegHanyad
		{
			get
			{
				if (m_KoltsegHanyads == null) return false;
				else return m_KoltsegHanyads.Count > 0;
			}
		}

		public bool Tarolhat
		{
			get
			{
				return m_ErrorCount == 0;
			}
		}

		public bool KoltsegHanyadTorolheto
		{
			get
			{
				// True only when an entry date exists and the current record's ErvKezd differs
				// from it; equal values give false.
				return (m_Belepdat.HasValue ? (KoltsegHanyadRecord.ErvKezd != m_Belepdat) : false);
			}
		}

		private void KoltsegHanyadDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
            // Follows the view's current item, which can be null, so KoltsegHanyadRecord may
            // become null here.
            KoltsegHanyadRecord = (EditableKoltsegHanyadRecord)KoltsegHanyadRecords.CurrentItem;
		}

		private void UjKoltsegHanyadButton_Click(object sender, RoutedEventArgs e)
		{
            // A fresh record for m_DolgAlkId replaces the selection; UjKoltsegHanyad true makes
            // TarolButton_Click send it as MuvType.Rogzites.
            KoltsegHanyadRecord = new EditableKoltsegHanyadRecord(dbclient, m_DolgAlkId);
            KoltsegHanyadRecord.UjKoltsegHanyad = true;
            KoltsegHanyadRecord.InEditMode = true;
            KoltsegHanyadRecord.BeginEdit();
            KoltsegHanyadRecord.IsValid();
			// RogzitoLatszik is raised by hand because it reads InEditMode, whose changes this
			// control does not observe.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
			}
		}

		private void ModositButton_Click(object sender, RoutedEventArgs e)
		{
			if (KoltsegHanyadRecords.CurrentItem != null)
			{
                KoltsegHanyadRecord = (EditableKoltsegHanyadRecord)KoltsegHanyadRecords.CurrentItem;
                // UjKoltsegHanyad false makes TarolButton_Click send MuvType.Modositas for the
                // existing record.
                KoltsegHanyadRecord.UjKoltsegHanyad = false;
                KoltsegHanyadRecord.InEditMode = true;
                KoltsegHanyadRecord.BeginEdit();
                KoltsegHanyadRecord.IsValid();
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
				}
			}
		}

		private void TorolButton_Click(object sender, RoutedEventArgs e)
		{
			if (KoltsegHanyadRecords.CurrentItem != null)
			{
                KoltsegHanyadRecord = (EditableKoltsegHanyadRecord)KoltsegHanyadRecords.CurrentItem;
				if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
				{
					Boolean bError = false;
					string sMessage = string.Empty;
					string sSzamleId = string.Empty;
					// The record is kept before the reload, because LoadDataToGrid sets
					// KoltsegHanyadRecord to the new current row.
					EditableKoltsegHanyadRecord toroltRecord = KoltsegHanyadRecord;

					// The grid reloads only when the delete call succeeds; on failure the sMessage
					// filled by dbclient is shown.
					if (!dbclient.KoltsegHanyadMuv(KoltsegHanyadRecord.Record, 2, ref sMessage))
					{
                        bError = true;
					}
					else
					{
						LoadDataToGrid(m_DolgAlkId, null);
					}
					if (bError)
					{
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + sMessage, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
					}
					else
					{
						// Runs only after a successful delete, using the kept record's DolgAlkId
						// and ErvKezd.
						if (!dbclient.SzfejSetHibas(toroltRecord.DolgAlkId, toroltRecord.ErvKezd, 12, ref sMessage, ref sSzamleId))
						{
							MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + sMessage, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
						}
						else
						{
							MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
						}
					}
				}
				// Raised whether or not the user confirmed, since a delete may have emptied the
				// list.
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
				}
			}
		}

		private void FrissitButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            // The current item is passed on so LoadDataToGrid can reselect the row with the same
            // erv_kezd.
            EditableKoltsegHanyadRecord currec = (EditableKoltsegHanyadRecord)m_KoltsegHanyadsView.CurrentItem;
			LoadDataToGrid(m_DolgAlkId, currec);
		}

		private void TarolButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			string sMessage = string.Empty;
			string sSzamleId = string.Empty;
			// The operation code comes from UjKoltsegHanyad. On failure the method returns with
			// the record still in edit mode.
			if (dbclient.KoltsegHanyadMuv(m_KoltsegHanyadRecord.Record, (m_KoltsegHanyadRecord.UjKoltsegHanyad ? (short)MuvType.Rogzites : (short)MuvType.Modositas), ref sMessage))
			{
				// A failure here is only reported; the record still leaves edit mode and the grid
				// reloads, since the first call has already succeeded.
				if (!dbclient.SzfejSetHibas(m_KoltsegHanyadRecord.DolgAlkId, m_KoltsegHanyadRecord.ErvKezd, 12, ref sMessage, ref sSzamleId))
				{
					MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + sMessage, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				}
				else
				{
					MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
				}
			}
			else
			{
				MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + sMessage, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}
            // Edit mode ends and the grid reloads only after a successful save, so failed input
            // stays in place for correction.
            m_KoltsegHanyadRecord.InEditMode = false;
            m_KoltsegHanyadRecord.EndEdit();
            // Passing the saved record reselects the row with a matching erv_kezd, so a newly
            // added record becomes current after the reload.
            LoadDataToGrid(m_DolgAlkId, m_KoltsegHanyadRecord);
		}

		private void MegsemButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            // InEditMode is cleared before CancelEdit, and RogzitoLatszik is raised so that an
            // empty list hides the input panel again.
            m_KoltsegHanyadRecord.InEditMode = false;
            m_KoltsegHanyadRecord.CancelEdit();

			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs("RogzitoLatszik"));
			}
        }

        private void LoadDataToGrid(int DolgAlkId, EditableKoltsegHanyadRecord aktrec)
        {
            // The collection is cleared, not replaced, so GetDefaultView below returns the view
            // already tied to it.
            m_KoltsegHanyads.Clear();
            List<KoltsegHanyad> khanyads = dbclient.GetAllKoltsegHanyadForDolgalk(DolgAlkId);
            foreach (KoltsegHanyad rec in khanyads)
            {
                EditableKoltsegHanyadRecord krec = new EditableKoltsegHanyadRecord(dbclient, rec);
                m_KoltsegHanyads.Add(krec);
            }
            KoltsegHanyadRecords = CollectionViewSource.GetDefaultView(m_KoltsegHanyads);
            KoltsegHanyadRecords.Refresh();

            // Reselection matches by erv_kezd, not by reference, because each reload builds new
            // record objects; if no row matches, for example after the selected row was deleted,
            // the first row is chosen.
            if (aktrec == null) KoltsegHanyadRecords.MoveCurrentToFirst();
            else
            {
                bool bVanAktualis = false;
                foreach (EditableKoltsegHanyadRecord krec in KoltsegHanyadRecords)
                {
                    if (krec.Record.erv_kezd == aktrec.Record.erv_kezd)
                    {
                        KoltsegHanyadRecords.MoveCurrentTo(krec);
                        bVanAktualis = true;
                        break;
                    }
                }
                if (!bVanAktualis) KoltsegHanyadRecords.MoveCurrentToFirst();
            }

            // With an empty list CurrentItem is null, so a blank record for m_DolgAlkId keeps
            // KoltsegHanyadRecord non-null.
            if (KoltsegHanyadRecords.CurrentItem != null)
            {
                KoltsegHanyadRecord = (EditableKoltsegHanyadRecord)KoltsegHanyadRecords.CurrentItem;
            }
            else
            {
                KoltsegHanyadRecord = new EditableKoltsegHanyadRecord(dbclient, m_DolgAlkId);
            }
        }

        private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// With Alt held, WPF reports the letter in SystemKey rather than Key. Each shortcut
			// clicks its button only if that button is enabled, and Alt+T also needs Tarolhat,
			// meaning no validation errors.
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
			{
				switch (e.SystemKey)
				{
					case Key.T:
						{
							if (TarolButton.IsEnabled)
							{
                                if(Tarolhat) TarolButton.RaiseEvent(new System.Windows.RoutedEventArgs(Button.ClickEvent, TarolButton));
							}
							break;
						}
					case Key.S:
						{
							if (MegsemButton.IsEnabled)
							{
								MegsemButton.RaiseEvent(new System.Windows.RoutedEventArgs(Button.ClickEvent, MegsemButton));
							}
							break;
						}
					case Key.J:
						{
							if (UjKoltsegHanyadButton.IsEnabled)
								UjKoltsegHanyadButton.RaiseEvent(new System.Windows.RoutedEventArgs(Button.ClickEvent, UjKoltsegHanyadButton));
							break;
						}
					case Key.M:
						{
							if (ModositButton.IsEnabled)
								ModositButton.RaiseEvent(new System.Windows.RoutedEventArgs(Button.ClickEvent, ModositButton));
							break;
						}
					case Key.R:
						{
							if (TorolButton.IsEnabled)
								TorolButton.RaiseEvent(new System.Windows.RoutedEventArgs(Button.ClickEvent, TorolButton));
							break;
						}
				}
			}
		}

		/// <summary>
		/// Every Added event raises the count and any other action lowers it, so the count is right
		/// only when each error's addition and removal both arrive here; Tarolhat is announced
		/// after each change.
		/// </summary>
		private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
		{
			if (e.Action == ValidationErrorEventAction.Added)
				m_ErrorCount++;
			else
				m_ErrorCount--;
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
		}
	}
}
