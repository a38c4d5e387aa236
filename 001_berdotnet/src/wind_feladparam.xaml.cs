/*
 * Lets the user maintain FeladParam rows for one year and one parameter type through dbclient, and
 * maintain the types themselves. FeladParamTipusComboTolt fills m_FeladParamTipusok for m_Ev and
 * sets m_Tipus to the first type's code. LoadDataToGrid then reads the rows for m_Ev and m_Tipus
 * into m_FeladParams and exposes them as a view sorted by Sorrend, so the types must be loaded
 * before the rows. The add, edit and type dialogs report back through Closed handlers that reload
 * or patch these collections. Row order lives only in decimal Sorrend values: new and moved rows
 * take the midpoint of their neighbours, so no other row is renumbered.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace berdotnet
{
    public partial class wind_feladparam : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Default view over m_FeladParams. Its current item is the row the buttons act on, and its
        /// sort by Sorrend decides which rows count as previous and next.
        /// </summary>
        private System.ComponentModel.ICollectionView	m_FeladParamsView = null;
        private ObservableCollection<EditableFeladParamRecord>	m_FeladParams = null;
        private ObservableCollection<EditableFeladParamTipusRecord>	m_FeladParamTipusok = null;
        private System.ComponentModel.ICollectionView	m_FeladParamTipusokView = null;
        private EditableFeladParamTipusRecord			m_KivalFeladParamTipus = null;

        /// <summary>
        /// Shared by the three interpreters registered on m_KifKiert, so its dates and globals
        /// apply to every expression evaluated through that evaluator.
        /// </summary>
        private BerKifejezesKiertekelo.BerKifejezesParameter	m_BerPar = null;
        /// <summary>
        /// Passed to each EditableFeladParamRecord built here, so all rows use the same evaluator
        /// and its interpreters.
        /// </summary>
        private KifejezesKiertekeloLib.KifejezesKiertekelo	m_KifKiert = null;
		/// <summary>
		/// Code of the type whose rows are loaded. FeladParamTipusComboTolt sets it to -1 when the
		/// year has no types.
		/// </summary>
		private int	m_Tipus = 0;

		private string	m_Keresett = string.Empty;
		private short	m_Ev = 0;
        public event PropertyChangedEventHandler			PropertyChanged;
        private berdataprovider	dbclient = null;

        public wind_feladparam(berdataprovider DBClient)
        {
            this.InitializeComponent();
            this.DataContext = this;
			dbclient = DBClient;

            m_Ev = prgvar.Aktidoszak_id;

            m_BerPar = new BerKifejezesKiertekelo.BerKifejezesParameter(dbclient);
            m_KifKiert = new  KifejezesKiertekeloLib.KifejezesKiertekelo(true);
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerFunkcioErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerNevErtelmezo(m_BerPar));
            m_KifKiert.ErtelmezoRegisztralas(new BerKifejezesKiertekelo.BerOtherTokenErtelmezo(m_BerPar));
            // Ev reads m_Ev, which is set above, so the evaluator parameters cover January of that
            // year: the settlement date and range end are 31 January, and the range start is 1
            // January. GlobalisValtozoTolt runs only after these dates are assigned.
            m_BerPar.Szamfejtdat = new DateTime(Ev,1,31);
            m_BerPar.Datumtol = new DateTime(Ev, 1, 1);
            m_BerPar.Datumig = new DateTime(Ev, 1, 31);
            m_BerPar.GlobalisValtozoTolt();


            // Both collections must exist before the loads below, which clear and fill them. The
            // type load comes first because it picks the m_Tipus that LoadDataToGrid filters on.
            m_FeladParams = new ObservableCollection<EditableFeladParamRecord>();
            m_FeladParamTipusok = new ObservableCollection<EditableFeladParamTipusRecord>();
            FeladParamTipusComboTolt();
            LoadDataToGrid(null);

        }
        /// <summary>
        /// Assigning a new view also announces VanFeladParam, since a reload can change the row
        /// count.
        /// </summary>
        public System.ComponentModel.ICollectionView FeladParamRecords
        {
            get { return m_FeladParamsView; }
            set {
            m_FeladParamsView = value;
                if (PropertyChanged!=null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FeladParamRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanFeladParam"));
                }
            }
        }
        public System.ComponentModel.ICollectionView FeladParamTipusok
        {
            get { return m_FeladParamTipusokView; }
            set
            {
                m_FeladParamTipusokView= value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FeladParamTipusok"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanFeladParamTipus"));
                }
            }
        }

        /// <summary>
        /// Setting the same record again raises nothing. Otherwise FeladParamTipusModosithato is
        /// announced too, because its result depends on the selection.
        /// </summary>
        public EditableFeladParamTipusRecord KivalFeladParamTipus
        {
            get { return m_KivalFeladParamTipus; }
            set {
                if (m_KivalFeladParamTipus == value) return;
                m_KivalFeladParamTipus = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalFeladParamTipus"));
                    PropertyChanged(this, new PropertyChangedEventArgs("FeladParamTipusModosithato"));
                }
            }
        }

        /// <summary>
        /// Has no setter; its notification is raised where the row view is replaced or a row is
        /// added.
        /// </summary>
        public bool VanFeladParam
        {
            get
            {
                if (m_FeladParams == null) return false;
                else return m_FeladParams.Count > 0;
            }
        }
        public bool VanFeladParamTipus
        {
            get
            {
                if (m_FeladParamTipusok == null) return false;
                else return m_FeladParamTipusok.Count > 0;
            }
        }
        /// <summary>
        /// In Minovels mode any type can be changed once a type exists. Otherwise the selected
        /// type must exist and must not be a Minovels parameter.
        /// </summary>
        public bool FeladParamTipusModosithato
        {
            get
            {
                if (prgvar.IsMinovels) 
                { return VanFeladParamTipus; }
                else
                {
                    if (!VanFeladParamTipus)
                    { return false; }
                    else
                    {
                        if (m_KivalFeladParamTipus == null)
                        { return false; }
                        else
                        {
                            // Outside that mode, a selected type whose InfotekasParameter flag is
                            // set cannot be changed.
                            return !m_KivalFeladParamTipus.InfotekasParameter;
                        }
                    }
                }
            }
        }

        public short Ev
        {
            get { return m_Ev; }
            // Changing the year reloads the type list, which resets m_Tipus to the new year's
            // first type or to -1. The rows themselves are not reloaded here.
            set
            {
                if (m_Ev == value) return;
                m_Ev = value;
				FeladParamTipusComboTolt();
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
            }
        }


        public List<idoszakwidthparams> Idoszakok
        {
            get
            {
                return prgvar.idoszakok;
            }
        }
        public int Tipus
        {
            get { return m_Tipus;}
            // Only stores and announces the code; the rows are reloaded by the selection handlers,
            // not here.
            set { 
                m_Tipus = value;
                if (PropertyChanged!=null)
                {
                    PropertyChanged(this,new PropertyChangedEventArgs("Tipus"));

                }
            }
        }
        

        public string Keresett
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
            }
        }

        private void TipusCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection, as after the type list is cleared, sets KivalFeladParamTipus to
            // null. The reload below filters on m_Tipus, not on the selected record's code.
            KivalFeladParamTipus = (EditableFeladParamTipusRecord)(sender as ComboBox).SelectedItem;
            LoadDataToGrid(null);

        }
        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadDataToGrid(null);

        }

        private void UjButton_Click(object sender, RoutedEventArgs e)
        {
            // The new row's Sorrend lies halfway between the current row and the one after it:
            // current 2000 and next 3000 give 2500. If the current row is last at 2000, the upper
            // bound becomes 3000, which also gives 2500. With no current row, the new row gets
            // 1000.
            decimal lSor = new decimal(0);
            decimal hanySel = new decimal(0);
            decimal ujSor = new decimal(1000);
            if (m_FeladParamsView.CurrentItem != null)
            {
                lSor = ((EditableFeladParamRecord)m_FeladParamsView.CurrentItem).Sorrend;
                // CurrentPosition is counted in the sorted view, so Count - 1 means the row with
                // the highest Sorrend.
                if (m_FeladParamsView.CurrentPosition == m_FeladParams.Count - 1)
                {
                    //utolso sor
                    hanySel = lSor + (new decimal(1000));
                }
                else
                {
                    m_FeladParamsView.MoveCurrentToNext();
                    hanySel = ((EditableFeladParamRecord)m_FeladParamsView.CurrentItem).Sorrend;
                }
                ujSor = (lSor + hanySel) / (new decimal(2));
            }
            EditableFeladParamRecord lKonyvKet = new EditableFeladParamRecord(dbclient, m_KifKiert)
            {
                Ev = m_Ev,
                FeladParamTipusKod = m_Tipus,
                Sorrend = ujSor
            };

            // The popup edits lKonyvKet. The grid receives its own wrapper only when the dialog
            // closes with OK.
            var Popup = new FeladParamModiPopup( dbclient,lKonyvKet  );

            Popup.Owner = Window.GetWindow(this);
            Popup.WindowTitle = "Új könyvelés paraméterezés sor";
            // UjFeladParam tells the shared Closed handler to add a row rather than refresh an
            // existing one.
            Popup.FeladParamRecord.UjFeladParam = true;
            Popup.Closed += wind_FeladParamModiPopupClosed;
            Popup.ShowDialog();
        }
        private void wind_FeladParamModiPopupClosed(object sender, EventArgs e)
        {
            // Serves both the add and the edit dialog. The handler is detached first, so the
            // closed popup keeps no delegate pointing back at this control. A cancelled dialog, or
            // one closed without a result, changes nothing.
            FeladParamModiPopup Popup = sender as FeladParamModiPopup;
            if (Popup != null)
            {
                Popup.Closed -= wind_FeladParamModiPopupClosed;
                if ((Popup.DialogResult.HasValue) && Popup.DialogResult.Value)
                {
                    if (Popup.FeladParamRecord.UjFeladParam)
                    {
                        // A fresh wrapper around the popup's Record is added and made current.
                        // VanFeladParam is announced because the count grew.
                        EditableFeladParamRecord ujrec = new EditableFeladParamRecord(dbclient, Popup.FeladParamRecord.Record, m_KifKiert);
                        m_FeladParams.Add(ujrec);
                        this.FeladParamRecords.MoveCurrentTo(ujrec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("FeladParamRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanFeladParam"));
                        }
                    }
                    else
                    {
                        // An edited row is already in the collection; Refresh re-sorts it in case
                        // its Sorrend changed.
                        this.FeladParamRecords.Refresh();
                    }
                }
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_FeladParamsView.CurrentItem != null)
            {
                var Popup = new FeladParamModiPopup(dbclient, (EditableFeladParamRecord)m_FeladParamsView.CurrentItem);


                Popup.Owner = Window.GetWindow(this);
                Popup.WindowTitle = "Könyvelés feladás sor módosítás";
                Popup.FeladParamRecord.UjFeladParam = false;
                Popup.Closed += wind_FeladParamModiPopupClosed;
                Popup.ShowDialog();

            }

        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
			if (m_FeladParamsView.CurrentItem != null)
            {
                string HibaUzenet = string.Empty;
                if (MessageBox.Show(" Biztosan törölni szeretné a feladás paraméterezés sort?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableFeladParamRecord lFeladParam = (EditableFeladParamRecord)m_FeladParamsView.CurrentItem;
                    // This delete passes operation code 2. The row leaves the grid only when the
                    // call reports success; otherwise HibaUzenet carries the error text shown
                    // below.
                    if (dbclient.FeladParamMuv(lFeladParam.Record, 2, ref HibaUzenet))
                    {
                        MessageBox.Show("A paraméterezés sor törlése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        m_FeladParams.Remove(lFeladParam);
                    }
                    else MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + HibaUzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            
                }
            }


        }

        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Selects the first row, in sort order, whose Megnevezes starts with the typed text,
            // ignoring case. Only the name is cut to the text's length: text "ab" matches "Abcd",
            // but text "abc" does not match the name "Ab", because "AB" is compared with "ABC".
            // Empty text leaves the selection as it is.
            string lKerettSzoveg = (sender as TextBox).Text;
            if (lKerettSzoveg != "")
            {
                foreach (EditableFeladParamRecord item in this.FeladParamRecords)
                {
                    if (item.Megnevezes.Substring(0, Math.Min(lKerettSzoveg.Length, item.Megnevezes.Length)).ToUpper() == lKerettSzoveg.ToUpper())
                    {
                        FeladParamRecords.MoveCurrentTo(item);
                        FeladParamListDataGrid.ScrollIntoView(FeladParamListDataGrid.SelectedItem);
                        break;
                    }
                }
            }

        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            LoadDataToGrid(null);
        }
        public bool FeladParamTipusComboTolt()
        {
            // Returns true only when the year has at least one type. The fields are written
            // directly rather than through the setters, so their notifications are raised by hand
            // below, including Tipus because m_Tipus changed.
            m_FeladParamTipusok.Clear();
            Boolean lSikeresMuvelet = false;
            List<FeladParamTipus> lLista = dbclient.GetAllFeladParamTipus(m_Ev);
            if (lLista != null && lLista.Count > 0)
            {
                foreach (FeladParamTipus item in lLista)
                {
                    m_FeladParamTipusok.Add(new EditableFeladParamTipusRecord(dbclient, item));

                }
                m_Tipus = m_FeladParamTipusok[0].FeladParamTipusKod;
                lSikeresMuvelet = true;
            }
            else
            { m_Tipus = -1; }
            // Each call replaces the view with the default view of the same collection.
            m_FeladParamTipusokView = System.Windows.Data.CollectionViewSource.GetDefaultView(m_FeladParamTipusok);
            if (PropertyChanged != null)
            {

                PropertyChanged(this, new PropertyChangedEventArgs("FeladParamTipusok"));
                PropertyChanged(this, new PropertyChangedEventArgs("VanFeladParamTipus"));
                PropertyChanged(this, new PropertyChangedEventArgs("Tipus"));
            }

            return lSikeresMuvelet;
        }

        private void UjParamTipusButton_Click(object sender, RoutedEventArgs e)
        {
			// The popup gets m_Ev, so the new type belongs to the year currently shown.
			var Popup = new UjFeladParamTipusPopup(dbclient, m_Ev);

            Popup.Owner = Window.GetWindow(this);
            Popup.WindowTitle = "Új feladás paraméterezés típus";
            Popup.Closed += UjFeladParamTipusPopup_Closed;
            Popup.ShowDialog();
        }

        private void UjFeladParamTipusPopup_Closed(object sender, EventArgs e)
        {
            UjFeladParamTipusPopup Popup = sender as UjFeladParamTipusPopup;
            if (Popup != null)
            {
                Popup.Closed -= UjFeladParamTipusPopup_Closed;
                if ((Popup.DialogResult.HasValue) && Popup.DialogResult.Value)
                {
					// The reload resets m_Tipus to the first type, so the new type's code is
					// assigned afterwards to make it the chosen one.
					FeladParamTipusComboTolt();
					Tipus = Popup.FeladParamTipusRecord.FeladParamTipusKod;
                }
            }
        }

        private void ParamTipusModositButton_Click(object sender, RoutedEventArgs e)
        {
            var Popup = new FeladParamTipusModositPopup(dbclient, m_KivalFeladParamTipus);

            Popup.Owner = Window.GetWindow(this);
            Popup.WindowTitle = "Feladás paraméterezés típus nevének módosítása";
            Popup.Closed += FeladParamTipusModositPopup_Closed;
            Popup.ShowDialog();
        }

        private void FeladParamTipusModositPopup_Closed(object sender, EventArgs e)
        {
            FeladParamTipusModositPopup Popup = sender as FeladParamTipusModositPopup;
            if (Popup != null)
            {
                Popup.Closed -= FeladParamTipusModositPopup_Closed;
                if ((Popup.DialogResult.HasValue) && Popup.DialogResult.Value)
                {
                    // As for a new type: reload first, then choose the edited type by its code.
                    FeladParamTipusComboTolt();
					Tipus = Popup.FeladParamTipusRecord.FeladParamTipusKod;
                }
            }

        }

        private void ParamTipusTorolButton_Click(object sender, RoutedEventArgs e)
        {
			string HibaUzenet = string.Empty;
			// Deletion needs both prompts confirmed. After success, the type list reload makes the
			// year's first type current or sets m_Tipus to -1.
			if (MessageBox.Show("Ha törli a feladás paraméterezés típust, akkor a hozzátartozó paraméterezés sorok is törlődnek." + Environment.NewLine +
				" Biztosan törölni szeretné a paraméterezés típust?" , "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
			{
				if (MessageBox.Show("Egész biztosan a paraméterezés típust szeretné törölni?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
				{
					if (dbclient.FeladParamTipusMuv(m_KivalFeladParamTipus.Record, 2, ref HibaUzenet))
					{
						MessageBox.Show("A paraméterezés típus törlése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
						FeladParamTipusComboTolt();
					}
					else MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + HibaUzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

				}
			}

        }

		/// <summary>
		/// When aktrec is given, the row with the same FeladParamKod is made current after the
		/// reload, falling back to the first row. Every call here passes null, so the first row by
		/// Sorrend becomes current.
		/// </summary>
		private void LoadDataToGrid(EditableFeladParamRecord aktrec)
		{
			m_FeladParams.Clear();
			var _FeladParamLista = dbclient.GetAllFeladParam( m_Ev,  m_Tipus);
			foreach (FeladParam record in _FeladParamLista)
			{

				var FeladParam = new EditableFeladParamRecord(dbclient, record, m_KifKiert);
				m_FeladParams.Add(FeladParam);
			}
			this.FeladParamRecords = System.Windows.Data.CollectionViewSource.GetDefaultView(m_FeladParams);
			// GetDefaultView returns the same view for the same collection, so its sort
			// descriptions are cleared before the Sorrend sort is added. Without the clear, each
			// reload would stack another sort.
			FeladParamRecords.SortDescriptions.Clear();
			FeladParamRecords.SortDescriptions.Add(new SortDescription("Sorrend", System.ComponentModel.ListSortDirection.Ascending));
			FeladParamRecords.Refresh();
			if (aktrec == null) FeladParamRecords.MoveCurrentToFirst();
			else
			{
				bool volt = false;
				foreach (EditableFeladParamRecord record in this.FeladParamRecords)
				{
					if (record.FeladParamKod == aktrec.FeladParamKod)
					{
						FeladParamRecords.MoveCurrentTo(record);
						volt = true;
						break;
					}
				}
				if (!volt) FeladParamRecords.MoveCurrentToFirst();
			}
		}

		private void EloreButton_Click(object sender, RoutedEventArgs e)
		{
			// Moves the current row up one place by giving it the midpoint of the two rows above
			// it. With rows 1000, 2000 and 3000 and 3000 current, the neighbours 2000 and 1000
			// give 1500. With the second row current, only one row lies above, so lSorHata stays
			// 0: a row at 2000 under 1000 gets 500. On the first row nothing changes.
			decimal lSorHata = new Decimal(0);
			decimal lSorKozt = new Decimal(0);
			if (m_FeladParamsView.CurrentItem != null)
			{
				EditableFeladParamRecord lFeladParam = (EditableFeladParamRecord)m_FeladParamsView.CurrentItem;
				if (!m_FeladParamsView.IsCurrentBeforeFirst)
				{
					m_FeladParamsView.MoveCurrentToPrevious();
					if (!m_FeladParamsView.IsCurrentBeforeFirst)
					{
						lSorKozt = ((EditableFeladParamRecord)m_FeladParamsView.CurrentItem).Sorrend;
						m_FeladParamsView.MoveCurrentToPrevious();
						if (!m_FeladParamsView.IsCurrentBeforeFirst)
						{
							lSorHata = ((EditableFeladParamRecord)m_FeladParamsView.CurrentItem).Sorrend;
						}
						lFeladParam.Sorrend = (lSorHata + lSorKozt) / (new Decimal(2));
						string Vissza = string.Empty;
						// Both move handlers pass operation code 1 to store the new Sorrend.
						dbclient.FeladParamMuv(lFeladParam.Record, 1, ref Vissza);
					}
				}
				// Walking the neighbours left another row current, so the moved row is made
				// current again, and Refresh re-sorts it into its new place.
				m_FeladParamsView.MoveCurrentTo(lFeladParam);
				m_FeladParamsView.Refresh();

			}
		}

		/// <summary>
		/// Moves the current row one place down, mirroring EloreButton_Click. If two rows follow,
		/// Sorrend becomes their midpoint: 3000 and 4000 give 3500. If only one row follows, the
		/// bound is that row + 1000, so one row at 3000 gives 3500.
		/// </summary>
		private void VisszaButton_Click(object sender, RoutedEventArgs e)
		{
			decimal lSorHata = new Decimal(0);
			decimal lSorKozt = new Decimal(0);
			if (m_FeladParamsView.CurrentItem != null)
			{
				EditableFeladParamRecord lFeladParam = (EditableFeladParamRecord)m_FeladParamsView.CurrentItem;
				// On the last row, the first step goes past the end and the row keeps its Sorrend.
				if (!m_FeladParamsView.IsCurrentAfterLast)
				{
					m_FeladParamsView.MoveCurrentToNext();
					if (!m_FeladParamsView.IsCurrentAfterLast)
					{
						lSorKozt = ((EditableFeladParamRecord)m_FeladParamsView.CurrentItem).Sorrend;
						m_FeladParamsView.MoveCurrentToNext();
						if (!m_FeladParamsView.IsCurrentAfterLast)
						{
							lSorHata = ((EditableFeladParamRecord)m_FeladParamsView.CurrentItem).Sorrend;
						}
						else
						{
							lSorHata = lSorKozt + (new Decimal(1000));
						}
						lFeladParam.Sorrend = (lSorHata + lSorKozt) / (new Decimal(2));
						string Vissza = string.Empty;
						dbclient.FeladParamMuv(lFeladParam.Record, 1, ref Vissza);
					}
				}
				// Same as in EloreButton_Click: the moved row is made current again and re-sorted.
				m_FeladParamsView.MoveCurrentTo(lFeladParam);
				m_FeladParamsView.Refresh();

			}
		}

		private void ListaButton_Click(object sender, RoutedEventArgs e)
		{
			// The default file name sits under prgvar.ListaDirCeg. The dialog may replace it and
			// decides whether the PDF is opened afterwards.
			string lListaNev = prgvar.ListaDirCeg + @"Könyvelés feladás paraméter.pdf";
			ListaNevBeker lListaBeker = new ListaNevBeker(lListaNev);
			lListaBeker.WindowTitle = "Könyvelés feladás paraméter lista";
			lListaBeker.Owner = Window.GetWindow(this);
			bool? dialogOK = lListaBeker.ShowDialog();
			if (dialogOK == true)
			{
				bool lMegjelenit = lListaBeker.Megjelenit;
				lListaNev = lListaBeker.FileNev;
				this.PdfListaIr(lListaNev, lMegjelenit);
			}

		}
		private void PdfListaIr(string FileNev, bool Megjelenit)
		{
			BerPdf lBerPdf = new BerPdf(FileNev, dbclient);
			string lHibaUzenet = string.Empty;
			bool lSikeresLista = true;

			// The list reads stored rows afresh for the selected type's own year and code, not the
			// rows held in m_FeladParams.
			List<FeladParam> _FeladParamLista = dbclient.GetAllFeladParam(m_KivalFeladParamTipus.FeladParamTipusEv, m_KivalFeladParamTipus.FeladParamTipusKod);
			lSikeresLista = lBerPdf.KonyvelesParameterezesLista(_FeladParamLista, (m_KivalFeladParamTipus.FeladParamTipusNev), ref lHibaUzenet);

			if (lSikeresLista)
			{
				// When asked, the finished file is opened; otherwise success is only reported. On
				// failure, the text that KonyvelesParameterezesLista returned in lHibaUzenet is
				// shown.
				if (Megjelenit)
				{
					prgvar.PdfView(FileNev, false);
				}
				else
				{
					MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				}
			}
			else
			{
				MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + lHibaUzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

	}
}
