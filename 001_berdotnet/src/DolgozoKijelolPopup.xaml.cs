/*
 * Shows a modal window where the user ticks employees. Employee rows come from the berdataprovider
 * according to the chosen activity mode, are wrapped as markable records and are shown through a
 * name-sorted collection view; ticks are restored by employee code. Changing the mode reloads the
 * rows. Mode 4 first asks for a date interval in a child dialog, and that dialog's Closed handler
 * does the reload. The caller's list of preselected codes is kept and refilled with the ticked
 * codes on every reload, so ticks survive reloads. A second panel fills lookup lists on demand and
 * sends a DolgozoSzuresFeltetel to the provider, then ticks or unticks the loaded employees whose
 * codes come back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Input;


namespace berdotnet
{
	public partial class DolgozoKijelolPopup : Window, INotifyPropertyChanged
	{
		#region A bergépeléshez saját propertyk
		public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing collection of the grid's view. Reloads clear and refill it rather than replace
        /// it, so the default view obtained for it stays the same object.
        /// </summary>
        ObservableCollection<MarkableDolgozoRecord> m_Dolgozos;

        //berdataprovider
        berdataprovider dbclient = null;

        string m_WindowTitle = "";
        public string WindowTitle {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        //Szűrési alternatívák collectionje
        private static ObservableCollection<KodTablaClass> m_DolgozoSzuresek = new ObservableCollection<KodTablaClass> {
            new KodTablaClass{Kod = 1, Nev ="Az aktuális évben aktív dolgozók" },
            new KodTablaClass{Kod = 2, Nev ="Aktív dolgozók" },
            new KodTablaClass{Kod = 3, Nev="Összes dolgozó" },
            new KodTablaClass{Kod = 4, Nev = "Adott időszakban aktív dolgozók" }
        };
        /// <summary>
        /// Static and shared by every instance of the window. The Kod values are what
        /// KivalDolgSzures stores and what GetAllDolgozoForKijel receives; Kod 4 is the only one
        /// that triggers the interval prompt.
        /// </summary>
        public static ObservableCollection<KodTablaClass> DolgozoSzuresek
        {
            get { return m_DolgozoSzuresek; }
        }
        #region Egyéb property változók 
        /// <summary>
        /// Null until the first load. LoadDataToDolgozoGrid relies on that null to tell the first
        /// load, where no ticks exist yet, from a reload.
        /// </summary>
        private ICollectionView m_DolgozosView = null;
        #endregion

        #endregion

        /// <summary>
        /// The order matters: m_Dolgozos must exist before LoadDataToDolgozoGrid runs, because that
        /// method clears it. The kivalasztottak list is stored as given, not copied.
        /// </summary>
        public DolgozoKijelolPopup(berdataprovider DBClient, List<int> kivalasztottak)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            m_Dolgozos = new ObservableCollection<MarkableDolgozoRecord>();
			// Held by reference. Each later reload clears this same list and refills it with the
			// codes ticked at that moment, so the caller's list changes along with it.
			m_MarKivalasztottDolgKodok = kivalasztottak;

            // Code 0 means there is no employee to reselect, so the first row in sorted order
            // becomes current.
            LoadDataToDolgozoGrid(0);
        }

        #region A bergépeléshez saját függvények property-k
        public ICollectionView DolgozoRecords
        {
            get { return m_DolgozosView; }
            set
            {
                m_DolgozosView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgozoRecords"));
                }
            }
        }

        /// <summary>
        /// Returns false both before the collection exists and when it is empty. The mode and
        /// interval handlers check it before reading the view's CurrentItem.
        /// </summary>
        public bool VanDolgozo
        {
            get
            {
                if (m_Dolgozos == null) return false;
                return m_Dolgozos.Count > 0;
            }
        }

        string m_KeresettDolgozo = string.Empty;
        public string KeresettDolgozo
        {
            get { return m_KeresettDolgozo; }
            set
            {
                m_KeresettDolgozo = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettDolgozo"));
                }
            }
        }

        /// <summary>
        /// The KivalDolgSzures setter prompts only when a mode is assigned. This lets the user
        /// reopen the interval prompt while mode 4 stays selected, prefilled with the current
        /// dates. The Closed handler then reloads.
        /// </summary>
        private void SzuresCombo_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (m_KivalDolgSzures == 4)
            {
                IntervallumBekerPopup pup = new IntervallumBekerPopup(m_SzuresKezd, m_SzuresVeg);
                pup.Owner = this;
                pup.WindowTitle = "Időintervallum bekérése";
                pup.Closed += SzuresInterVallumBekerwind_Closed;
                pup.ShowDialog();
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog, and ShowDialog returns
            // true to the caller.
            this.DialogResult = true;
        }

		private void VisszaButton_Click(object sender, RoutedEventArgs e)
		{
            // Walks the view, which has a sort but no filter set here, so every loaded record is
            // unticked.
            foreach (MarkableDolgozoRecord drecord in DolgozoRecords)
            {
                drecord.DolgozoHozzarendelt = false;
            }
        }

		private void KijelolButton_Click(object sender, RoutedEventArgs e)
		{
            // Same walk as VisszaButton_Click, but ticks every loaded record.
            foreach (MarkableDolgozoRecord drecord in DolgozoRecords)
            {
                drecord.DolgozoHozzarendelt = true;
            }
        }

        bool m_KellOsszesKijelol = true;
        public bool KellOsszesKijelol
        {
            get { return m_KellOsszesKijelol; }
            set
            {
                m_KellOsszesKijelol = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KellOsszesKijelol"));
                }
            }
        }

        private void DolgozoKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keresettdolgozo = (sender as TextBox).Text;
            // An empty search box leaves the current row where it is.
            if (keresettdolgozo != "")
            {
                foreach (MarkableDolgozoRecord drecord in DolgozoRecords)
                {
                    // Case-insensitive prefix match. Math.Min keeps Substring in range for names
                    // shorter than the search text. Example: "kov" against "Kovács Anna" compares
                    // "KOV" with "KOV" and matches; against "Ko" it compares "KO" with "KOV" and
                    // fails. The loop follows the view's sorted order, so the first match in that
                    // order wins.
                    if (drecord.DolgozoNev.Substring(0, Math.Min(keresettdolgozo.Length, drecord.DolgozoNev.Length)).ToUpper() == keresettdolgozo.ToUpper())
                    {
                        DolgozoRecords.MoveCurrentTo(drecord);
                        // Scrolls to the grid's selected item after the view's current item has
                        // moved.
                        DolgozoListDataGrid.ScrollIntoView(DolgozoListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by pressing the left mouse button on it.
            this.MouseLeftButtonDown += (a, b) =>
            {
                DragMove();
            };
        }

        #region Szűrés tárgyú propertyk

        /// <summary>
        /// Derived from KivalDolgSzures and never set directly, so the KivalDolgSzures setter
        /// raises its change notification too.
        /// </summary>
        public bool IntervallumraSzur
        {
            get { return m_KivalDolgSzures == 4; }
        }

        short m_KivalDolgSzures = 1;
        public short KivalDolgSzures
        {
            get { return m_KivalDolgSzures; }
            set
            {
                m_KivalDolgSzures = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalDolgSzures"));
                    // Raised together with KivalDolgSzures because IntervallumraSzur is computed
                    // from it.
                    PropertyChanged(this, new PropertyChangedEventArgs("IntervallumraSzur"));

                }
                // In mode 4 the reload happens in SzuresInterVallumBekerwind_Closed, so the query
                // runs with the dates the user confirmed.
                if (m_KivalDolgSzures == 4)
                {
                    IntervallumBekerPopup pup = new IntervallumBekerPopup(m_SzuresKezd, m_SzuresVeg);
                    pup.Owner = this;
                    pup.WindowTitle = "Időintervallum bekérése";
                    pup.Closed += SzuresInterVallumBekerwind_Closed;
                    pup.ShowDialog();
                }
                else
                {
                    // Remembers the current employee's code so the reload can make that employee
                    // current again. It stays 0 when there are no rows or no current item.
                    int kivalaszdolgkod = 0;
                    if (this.VanDolgozo)
                    {
                        if (m_DolgozosView.CurrentItem != null)
                            kivalaszdolgkod = ((MarkableDolgozoRecord)m_DolgozosView.CurrentItem).DolgKod;
                    }
                    LoadDataToDolgozoGrid(kivalaszdolgkod);						//ezzel kell lekeresni az adatokat	
                }

            }
        }

        private void SzuresInterVallumBekerwind_Closed(object sender, EventArgs e)
        {
            IntervallumBekerPopup szuresbw = sender as IntervallumBekerPopup;
            if (szuresbw != null)
            {
                // Each prompt subscribes the handler anew, so it is detached here to avoid holding
                // onto the closed window.
                szuresbw.Closed -= SzuresInterVallumBekerwind_Closed;
                // Dates are copied back only when the prompt returned true. On cancel the old
                // dates stay, but the list is still reloaded below.
                if (szuresbw.DialogResult.HasValue && szuresbw.DialogResult.Value)
                {
                    SzuresKezd = szuresbw.SzuresKezd;
                    SzuresVeg = szuresbw.SzuresVeg;
                }
                int kivalaszdolgkod = 0;
                if (this.VanDolgozo)
                {
                    if (m_DolgozosView.CurrentItem != null)
                        kivalaszdolgkod = ((MarkableDolgozoRecord)m_DolgozosView.CurrentItem).DolgKod;
                }
                LoadDataToDolgozoGrid(kivalaszdolgkod);						//ezzel kell lekeresni az adatokat	
            }
        }

        private DateTime m_SzuresKezd = DateTime.Today;
        public DateTime SzuresKezd
        {
            get
            {
                return m_SzuresKezd;
            }
            set
            {
                // Assigning an unchanged date returns early and raises no notification.
                if (m_SzuresKezd == value) return;
                m_SzuresKezd = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresKezd"));
                }
            }
        }

        private DateTime m_SzuresVeg = DateTime.Today;
        public DateTime SzuresVeg
        {
            get
            {
                return m_SzuresVeg;
            }
            set
            {
                if (m_SzuresVeg == value) return;
                m_SzuresVeg = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresVeg"));
                }
            }
        }
        #endregion
        #region Feltételgyűjtő kisablak
        /// <summary>
        /// Replaced in the constructor by the caller's list. Between reloads it holds the codes to
        /// be ticked.
        /// </summary>
        List<int> m_MarKivalasztottDolgKodok = new List<int>();
        private void LoadDataToDolgozoGrid(int dolgkod)
        {
            //ezt csak azert kell lekerni hogy tudjam melyek a kivalasztottak
            if (DolgozoRecords != null)
            {
                // Takes the ticks from the old records before they are discarded. Ticks live on
                // the record objects, and the reload creates new ones.
                m_MarKivalasztottDolgKodok.Clear();
                foreach (MarkableDolgozoRecord drecord in DolgozoRecords)
                {
                    if (drecord.DolgozoHozzarendelt) m_MarKivalasztottDolgKodok.Add(drecord.DolgKod);
                }
            }

            m_Dolgozos.Clear();

            // The mode and both dates are passed on every call, including modes other than 4.
            List<DolgozoKijelolAdat> dolgozok = dbclient.GetAllDolgozoForKijel(m_KivalDolgSzures, m_SzuresKezd, m_SzuresVeg);


            foreach (DolgozoKijelolAdat dolgozo in dolgozok)
            {
                MarkableDolgozoRecord drec = new MarkableDolgozoRecord(dbclient, dolgozo);
                // Example: if codes 5 and 9 were ticked and the new query returns 3, 5 and 7, only
                // the record for 5 comes back ticked. Code 9 drops out of the list at the next
                // snapshot if it is no longer loaded.
                if (m_MarKivalasztottDolgKodok.Contains(dolgozo.DolgKod))
                    drec.DolgozoHozzarendelt = true;
                m_Dolgozos.Add(drec);
            }


            // GetDefaultView returns the same view each time for the same collection. Assigning it
            // again still raises the DolgozoRecords notification, so bindings re-read it.
            DolgozoRecords = CollectionViewSource.GetDefaultView(m_Dolgozos);
            DolgozoRecords.SortDescriptions.Clear();
            // The sort is cleared before it is added, so repeated reloads do not stack duplicate
            // sort descriptions.
            DolgozoRecords.SortDescriptions.Add(new SortDescription("DolgozoNevTitulusNelkul", ListSortDirection.Ascending));
            DolgozoRecords.Refresh();

            // Positioning happens after Refresh, so "first" means first in sorted order.
            if (dolgkod == 0)
                DolgozoRecords.MoveCurrentToFirst();
            else
            {
                bool volt = false;
                foreach (MarkableDolgozoRecord drec in DolgozoRecords)
                {
                    if (drec.DolgKod == dolgkod)
                    {
                        DolgozoRecords.MoveCurrentTo(drec);
                        volt = true;
                        break;
                    }
                }
                // The remembered employee may not be returned under the new mode or interval; the
                // first sorted row is used then.
                if (!volt)
                    DolgozoRecords.MoveCurrentToFirst();
            }

        }
        #endregion

        /// <summary>
        /// The organisation lookup is loaded from the provider only when its checkbox is checked,
        /// not when the window opens.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SzervComboTolt();
        }

        private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
        {
            AllampolgarComboTolt();
        }

        private void CheckBox_Checked_2(object sender, RoutedEventArgs e)
        {
            IskVegComboTolt();
        }

        private void CheckBox_Checked_3(object sender, RoutedEventArgs e)
        {
            MunkakorComboTolt();
        }

        /// <summary>
        /// Item sources for the optional condition combos. They start empty and are filled by the
        /// *ComboTolt methods when their checkboxes are checked.
        /// </summary>
        List<EditableSzervRecord> m_Szervek = new List<EditableSzervRecord>();
        List<EditableIskvegRecord> m_Iskvegek = new List<EditableIskvegRecord>();
        List<EditableMunkakorRecord> m_Munkakorok = new List<EditableMunkakorRecord>();
        List<EditableAllampRecord> m_Allampolgarsagok = new List<EditableAllampRecord>();
        List<EditableUtalasCsoportRecord> m_UtalasCsoportok = new List<EditableUtalasCsoportRecord>();
        /// <summary>
        /// The condition object SzuresButton_Click and SzuresKikapcsButton_Click send to the
        /// provider. It is replaced, not edited, when the conditions are cleared.
        /// </summary>
        private DolgozoSzuresFeltetel m_SzuresAdatok = new DolgozoSzuresFeltetel();
        /// <summary>
        /// Codes the provider matched in the last tick or untick run.
        /// </summary>
        private List<int> SzurtDolgkodok = new List<int>();

        #region Szűrési alternatívák




        /// <summary>
        /// These static properties pass straight through to the shared lists on prgvar.
        /// </summary>
        public static ObservableCollection<KodTablaClass> FizikaiSzellemi
        {
            get { return prgvar.FizikaiSzellemi; }
        }

        public static ObservableCollection<KodTablaClass> NemTipusok
        {
            get { return prgvar.NemTipus; }
        }

        public static ObservableCollection<KodTablaClass> MunkaszerzodesTipusok
        {
            get { return prgvar.MunkaszerzodesTipusa; }
        }

        public static ObservableCollection<KodTablaClass> FoglalkoztatasFormaja
        {
            get { return prgvar.FoglalkoztatasFormaja; }
        }
        public static ObservableCollection<KodTablaClass> BesorolasiberTipusok
        {
            get { return prgvar.BesorolasiberTipusok; }
        }

        public List<EditableMunkakorRecord> Munkakorok
        {
            get
            {
                return m_Munkakorok;
            }
            set
            {
                m_Munkakorok = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Munkakorok"));
                }
            }
        }

        public List<EditableAllampRecord> Allampolgarsagok
        {
            get
            {
                return m_Allampolgarsagok;
            }
            set
            {
                m_Allampolgarsagok = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Allampolgarsagok"));
                }
            }
        }

        public List<EditableUtalasCsoportRecord> UtalasCsoportok
        {
            get
            {
                return m_UtalasCsoportok;
            }
            set
            {
                m_UtalasCsoportok = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UtalasCsoportok"));
                }
            }
        }



        public List<EditableIskvegRecord> Iskvegek
        {
            get
            {
                return m_Iskvegek;
            }
            set
            {
                m_Iskvegek = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Iskvegek"));
                }
            }
        }

        public List<EditableSzervRecord> Szervek
        {
            get
            {
                return m_Szervek;
            }
            set
            {
                m_Szervek = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Szervek"));
                }
            }
        }
        #endregion

        /// <summary>
        /// Clears the list first, so a null or empty result leaves it empty. Returns true only when
        /// at least one row was loaded. The other *ComboTolt methods follow the same pattern.
        /// </summary>
        public bool MunkakorComboTolt()
        {
            Munkakorok.Clear();

            bool bBerjovoleiro = false;

            List<Munkakor> munkakorok = dbclient.GetAllMunkakor();

            if (munkakorok != null && munkakorok.Count > 0)
            {
                foreach (Munkakor munkakor in munkakorok)
                {
                    Munkakorok.Add(new EditableMunkakorRecord(dbclient, munkakor));
                }
                bBerjovoleiro = true;
            }
            return bBerjovoleiro;
        }

        public bool AllampolgarComboTolt()
        {
            Allampolgarsagok.Clear();

            bool bBerjovoleiro = false;

            List<Allamp> allampolgarsagokkod = dbclient.GetAllAllamp();

            if (allampolgarsagokkod != null && allampolgarsagokkod.Count > 0)
            {
                foreach (Allamp allampolg in allampolgarsagokkod)
                {
                    Allampolgarsagok.Add(new EditableAllampRecord(dbclient, allampolg));
                }
                bBerjovoleiro = true;
            }
            return bBerjovoleiro;
        }

        public bool UtalasCsopComboTolt()
        {
            UtalasCsoportok.Clear();

            bool bBerjovoleiro = false;

            List<Utalascsop> Ucsopok = dbclient.GetAllUcsop();

            if (Ucsopok != null && Ucsopok.Count > 0)
            {
                foreach (Utalascsop ucsop in Ucsopok)
                {
                    UtalasCsoportok.Add(new EditableUtalasCsoportRecord(dbclient, ucsop));
                }
                bBerjovoleiro = true;
            }
            return bBerjovoleiro;
        }

        public bool IskVegComboTolt()
        {
            Iskvegek.Clear();

            bool bBerjovoleiro = false;

            List<Iskveg> iskvegzettseg = dbclient.GetAllIskveg();

            if (iskvegzettseg != null && iskvegzettseg.Count > 0)
            {
                foreach (Iskveg iskveg in iskvegzettseg)
                {
                    Iskvegek.Add(new EditableIskvegRecord(dbclient, iskveg));
                }
                bBerjovoleiro = true;
            }
            return bBerjovoleiro;
        }

        public bool SzervComboTolt()
        {
            Szervek.Clear();

            bool bBerjovoleiro = false;

            List<Szerv> szervbos = dbclient.GetAllSzerv();

            if (szervbos != null && szervbos.Count > 0)
            {
                foreach (Szerv szerv in szervbos)
                {
                    // Unlike the other lookups, these records are built without the provider.
                    Szervek.Add(new EditableSzervRecord(szerv));
                }
                bBerjovoleiro = true;
            }
            return bBerjovoleiro;

        }
        /// <summary>
        /// Assigning a new condition object raises the notification, so bindings switch to it.
        /// </summary>
        public DolgozoSzuresFeltetel SzuresAdatok {
            get { return m_SzuresAdatok; }
            set { m_SzuresAdatok = value;
                PropertyChanged(this, new PropertyChangedEventArgs("SzuresAdatok"));
			}
		}

        private void SzuresButton_Click(object sender, RoutedEventArgs e)
        {
			// The provider receives only the codes currently loaded, together with the active mode
			// and interval.
			List<int> osszesdolgkod = m_Dolgozos.Select(d => d.DolgKod).ToList();

			SzurtDolgkodok = dbclient.FelteteleknekMegfeleloDolgozok(m_SzuresAdatok, osszesdolgkod, m_KivalDolgSzures,
					m_SzuresKezd, m_SzuresVeg);

			// Additive: matches are ticked and nothing is unticked. Example: with 1, 2 and 3
			// loaded and 2 and 3 returned, 2 and 3 become ticked and 1 keeps its previous state.
			foreach (MarkableDolgozoRecord drecord in DolgozoRecords)
			{
				if (SzurtDolgkodok.Contains(drecord.DolgKod))
				{
					drecord.DolgozoHozzarendelt = true;
				}
			}
		}

		private void SzuresFeltTorolButton_Click(object sender, RoutedEventArgs e)
		{
			// Empties the lookup lists and deselects the combos, so they must be refilled through
			// their checkboxes before they can be used again.
			Szervek.Clear();
			Allampolgarsagok.Clear();
			Iskvegek.Clear();
			Munkakorok.Clear();
            UtalasCsoportok.Clear();
			SzervCombo.SelectedIndex = -1;
			AllampCombo.SelectedIndex = -1;
			IskvegCombo.SelectedIndex = -1;
			MunkakorCombo.SelectedIndex = -1;
            UcsopCombo.SelectedIndex = -1;

            // A fresh condition object drops every previously set condition.
            SzuresAdatok = new DolgozoSzuresFeltetel();
		}

		private void SzuresKikapcsButton_Click(object sender, RoutedEventArgs e)
		{
			//kikapcsolni a tik-tik-eket
			List<int> osszesdolgkod = m_Dolgozos.Select(d => d.DolgKod).ToList();
			// Runs the same query as SzuresButton_Click with the same arguments, but unticks the
			// matches and leaves other records as they are.
			SzurtDolgkodok = dbclient.FelteteleknekMegfeleloDolgozok(m_SzuresAdatok, osszesdolgkod, m_KivalDolgSzures,
					m_SzuresKezd, m_SzuresVeg);

			foreach (MarkableDolgozoRecord drecord in DolgozoRecords)
			{
				if (SzurtDolgkodok.Contains(drecord.DolgKod))
				{
					drecord.DolgozoHozzarendelt = false;
				}
			}
		}

        /// <summary>
        /// Loads the transfer group lookup when its checkbox is checked.
        /// </summary>
        private void CheckBox_Checked_4(object sender, RoutedEventArgs e)
        {
            UtalasCsopComboTolt();
        }
    }
    #endregion

}
