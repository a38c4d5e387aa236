/*
 * Shows EditableSzabtipRecord items in a sortable, searchable grid inside a WPF user control that
 * binds to itself. The records come from dbclient in one of two ways: the full GetAllSzabtip list,
 * or, when the second constructor sets the Idoadatbol flag, a per-year, per-employment list whose
 * day and hour counts are computed in LoadDataToGrid and can be increased from AktualisHavi. Every
 * load goes through LoadDataToGrid, which refills the shared m_Szabtips collection, assigns the
 * view, reapplies the sort from m_Sorrend and restores the current item. The new and modify
 * buttons open a modal SzabtipPopup whose Closed handler either adds the record or refreshes the
 * view. Delete calls SzabtipMuv with operation code 2 before removing the item locally, and
 * computed flags such as VanSzabtip, Torolheto and Modosithat reach the UI by raising
 * PropertyChanged by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    public partial class wind_szabtip : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing collection that every load clears and refills in place; the view in
        /// m_SzabtipsView is built over it, so items added or removed here show up in the grid.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<EditableSzabtipRecord> m_Szabtips;
        /// <summary>
        /// Stays null until the first LoadDataToGrid call; both constructors make that call, so
        /// after construction it holds the default view.
        /// </summary>
        private System.ComponentModel.ICollectionView m_SzabtipsView = null;
        private berdataprovider dbclient = null;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Leaves m_IdoadatbolHivtak false, so LoadDataToGrid takes the branch that loads the full
        /// GetAllSzabtip list.
        /// </summary>
        public wind_szabtip(berdataprovider DBClient)
        {

            InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties, which is why the
            // flags below raise PropertyChanged.
            this.DataContext = this;
            dbclient = DBClient;
            m_Szabtips = new System.Collections.ObjectModel.ObservableCollection<EditableSzabtipRecord>();
            LoadDataToGrid(null);
        }

        /// <summary>
        /// The year, month, ids, weekly hours and mode flags are stored before loading because
        /// LoadDataToGrid reads all of them; hetiora is the weekly figure used in the hour formula
        /// there.
        /// </summary>
        public wind_szabtip(berdataprovider DBClient, bool Idoadatbol, bool keretes, int ev, int ho, int dolgalkid, int alkkapcs, short hetiora)
        {

            InitializeComponent();

            // Set the data context  
            this.DataContext = this;
            dbclient = DBClient;
            m_Ev = ev;
            m_Honap = ho;
            m_IdoadatbolHivtak = Idoadatbol;
            m_KeretesIdoadat = keretes;
            m_DolgAlkId = dolgalkid;
            m_Hetiora = hetiora;
            m_AlkKapcs = alkkapcs;
            m_Szabtips = new System.Collections.ObjectModel.ObservableCollection<EditableSzabtipRecord>();
            LoadDataToGrid(null);

        }


        /// <summary>
        /// The setter also raises VanSzabtip and Torolheto, because those properties have no
        /// setters of their own and depend on the collection and its current item.
        /// </summary>
        public System.ComponentModel.ICollectionView SzabtipRecords
        {
            get
            {
                return m_SzabtipsView;
            }
            set
            {
                m_SzabtipsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzabtipRecords"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanSzabtip"));
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Torolheto"));
                }
            }
        }

        /// <summary>
        /// True as soon as at least one record is loaded, whether or not any item is current.
        /// </summary>
        public bool VanSzabtip
        {
            get
            {
                if (m_Szabtips == null) return false;

                return m_Szabtips.Count > 0;
            }
        }


        /// <summary>
        /// Deletion is allowed only when there is a current item whose SzabtipHasznalt is not 1;
        /// for example, 0 gives true and 1 gives false.
        /// </summary>
        public bool Torolheto
        {
            get
            {
                if (m_Szabtips == null) return false;

                if (m_Szabtips.Count > 0)
                {
                    if (m_SzabtipsView.CurrentItem != null)
                    {
                        if (((EditableSzabtipRecord)m_SzabtipsView.CurrentItem).SzabtipHasznalt == 1) return false;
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
        /// Sort and search key: 0 uses SzabtipMegnev, 1 uses SzabtipAzon, and the default is 1. The
        /// setter does not re-sort; SetOrder does that, called from the combo handler and from each
        /// load.
        /// </summary>
        short m_Sorrend = (short)1;
        public short Sorrend
        {
            get
            {
                return m_Sorrend;
            }
            set
            {

                m_Sorrend = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Sorrend"));
                    // KeresSzoveg is raised here because its hint text is chosen from m_Sorrend.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("KeresSzoveg"));
                }
            }

        }
        /// <summary>
        /// The setter raises the event only when the value changes, and it does not reload, so a
        /// new value takes effect at the next LoadDataToGrid.
        /// </summary>
        bool m_IdoadatbolHivtak = false;
        public bool IdoadatbolHivtak
        {
            get
            {
                return m_IdoadatbolHivtak;
            }
            set
            {
                if (m_IdoadatbolHivtak == value) return;
                m_IdoadatbolHivtak = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IdoadatbolHivtak"));
                }
            }
        }
        /// <summary>
        /// Static list of sort options shared by all instances; each Kod value matches a case
        /// handled for m_Sorrend in SetOrder, KeresSzoveg and the search handler.
        /// </summary>
        static System.Collections.ObjectModel.ObservableCollection<KodTablaClass> m_Sorrendek = new System.Collections.ObjectModel.ObservableCollection<KodTablaClass> { new KodTablaClass { Kod = 0, Nev = "Megnevezés" }, new KodTablaClass { Kod = 1, Nev = "Szabadság típus azonosító" } };

        public System.Collections.ObjectModel.ObservableCollection<KodTablaClass> Sorrendek
        {
            get
            {
                return m_Sorrendek;
            }
        }


        string m_Keresett = string.Empty;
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
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Keresett"));
                }
            }
        }

        /// <summary>
        /// Gives false for a non-privileged user when there is no current item.
        /// </summary>
        public bool Modosithat
        {
            get
            {
                // Users for whom prgvar.IsPelnevexas is true may modify any record; everyone else
                // only records whose SzabtipAzon appears in prgvar.FelhSzabtipKodok.
                if (prgvar.IsPelnevexas) return true;
                EditableSzabtipRecord akt = m_SzabtipsView == null ? null : m_SzabtipsView.CurrentItem as EditableSzabtipRecord;
                if (akt == null) return false;
                return prgvar.FelhSzabtipKodok.Contains(akt.SzabtipAzon);
            }
        }

        /// <summary>
        /// Visibility form of prgvar.IsPelnevexas, so XAML can collapse elements for users without
        /// that flag.
        /// </summary>
        public Visibility Pelnevexas
        {
            get
            {
                if (prgvar.IsPelnevexas) return Visibility.Visible;
                else
                    return Visibility.Collapsed;

            }
        }
        /// <summary>
        /// Hint text for the search box, chosen from m_Sorrend; any other value gives an empty
        /// string.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return "Keresés az szabadság típus megnevezésére";
                    case 1:
                        return "Keresés a szabadság típus kódra";
                }

                return "";
            }
        }
        /// <summary>
        /// A new selection changes the current item, so both current-item-dependent flags are
        /// raised again.
        /// </summary>
        private void SzabtipListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Torolheto"));
            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Modosithat"));
        }

        /// <summary>
        /// Starts from a fresh EditableSzabtipRecord and marks it with UjSzabtip true so that
        /// SzabtipPopup_Closed adds a row instead of only refreshing.
        /// </summary>
        private void UjSzabtipButton_Click(object sender, RoutedEventArgs e)
        {
            SzabtipPopup dlg = new SzabtipPopup(dbclient, new EditableSzabtipRecord(dbclient));
            dlg.Owner = Window.GetWindow(this);

            dlg.WindowTitle = "Új szabadság típus";
            dlg.SzabtipRecord.UjSzabtip = true;

            // attach to the Closed event  
            dlg.Closed += new EventHandler(SzabtipPopup_Closed);

            // launch the modal popup  
            dlg.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Hands the popup the current item and marks it UjSzabtip false, so on close the view
            // is refreshed and no item is added.
            SzabtipPopup dlg = new SzabtipPopup(dbclient, ((EditableSzabtipRecord)m_SzabtipsView.CurrentItem));
            dlg.Owner = Window.GetWindow(this);

            dlg.WindowTitle = "Szabadság típus módosítás";
            dlg.SzabtipRecord.UjSzabtip = false;

            // attach to the Closed event  
            dlg.Closed += new EventHandler(SzabtipPopup_Closed);

            // launch the modal popup  
            dlg.ShowDialog();
        }

        /// <summary>
        /// Shared Closed handler for both popups; it unhooks itself and acts only when DialogResult
        /// is true, so cancelling or closing the window changes nothing.
        /// </summary>
        void SzabtipPopup_Closed(object sender, EventArgs e)
        {
            SzabtipPopup dlg = sender as SzabtipPopup;
            if (dlg != null)
            {
                // unhook from the popup  
                dlg.Closed -= new EventHandler(SzabtipPopup_Closed);

                if (dlg.DialogResult.HasValue && dlg.DialogResult.Value)
                {
                    if (dlg.SzabtipRecord.UjSzabtip)
                    {
                        // Wraps the popup's Record in a new EditableSzabtipRecord, adds it and
                        // makes it current; count and current item both change, hence the three
                        // notifications.
                        EditableSzabtipRecord Rec = new EditableSzabtipRecord(dbclient, dlg.SzabtipRecord.Record);
                        m_Szabtips.Add(Rec);
                        SzabtipRecords.MoveCurrentTo(Rec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzabtipRecords"));
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanSzabtip"));
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Torolheto"));
                        }
                    }
                    else
                    {
                        // An edited record is already in the collection, so a refresh is enough to
                        // re-sort and redraw it.
                        SzabtipRecords.Refresh();
                    }
                }
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the user confirms with OK; SzabtipMuv with code 2 reports
            // failure through its return value and the uzenet text.
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableSzabtipRecord rec = ((EditableSzabtipRecord)m_SzabtipsView.CurrentItem);

                string uzenet = string.Empty;

                if (!dbclient.SzabtipMuv(rec.Record, 2, ref uzenet))
                {
                    MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // The row is removed locally only after SzabtipMuv succeeds, so a failed
                    // delete leaves the grid unchanged.
                    m_Szabtips.Remove(rec);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SzabtipRecords"));
                        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("VanSzabtip"));
                    }
                }
            }
        }

        /// <summary>
        /// Incremental search: the typed text is compared case-insensitively with the start of
        /// SzabtipMegnev or SzabtipAzon, depending on m_Sorrend, and the first match in the view's
        /// sorted order becomes current. For "ab" against "Abc", Substring(0, Min(2, 3)) gives
        /// "Ab", and "AB" equals "AB". A field shorter than the text, such as "A" against "ab",
        /// never matches. Empty text leaves the current item where it is.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string szov = (sender as TextBox).Text;

            if (szov != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (var rek in SzabtipRecords)
                        {
                            if ((((EditableSzabtipRecord)rek).SzabtipMegnev.Substring(0, Math.Min(szov.Length, ((EditableSzabtipRecord)rek).SzabtipMegnev.Length))).ToUpper() == szov.ToUpper())
                            {
                                SzabtipRecords.MoveCurrentTo(rek);
                                SzabtipListDataGrid.ScrollIntoView(SzabtipListDataGrid.SelectedItem);
                                break;
                            };
                        }
                        break;
                    case 1:
                        foreach (var rek in SzabtipRecords)
                        {
                            if ((((EditableSzabtipRecord)rek).SzabtipAzon.Substring(0, Math.Min(szov.Length, ((EditableSzabtipRecord)rek).SzabtipAzon.Length))).ToUpper() == szov.ToUpper())
                            {
                                SzabtipRecords.MoveCurrentTo(rek);
                                SzabtipListDataGrid.ScrollIntoView(SzabtipListDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Re-sorts using whatever m_Sorrend holds when the combo selection changes.
        /// </summary>
        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }


        List<SzabadsagAdatKivalasztashoz> m_AktualisHavi = new List<SzabadsagAdatKivalasztashoz>();

        /// <summary>
        /// Assigning a different list reloads the grid with the current-month figures; assigning
        /// the same reference returns early, so changes made inside the list in place do not
        /// trigger a reload.
        /// </summary>
        public List<SzabadsagAdatKivalasztashoz> AktualisHavi
        {
            get
            {
                return m_AktualisHavi;
            }
            set
            {
                if (m_AktualisHavi == value)
                    return;
                m_AktualisHavi = value;
                LoadDataToGrid(null);
            }


    
        }

        /// <summary>
        /// Set only by the second constructor; in the simple constructor they stay zero and are not
        /// read, because that path skips the per-employment branch.
        /// </summary>
        int m_DolgAlkId = 0;
        int m_AlkKapcs = 0;
        int m_Ev = 0;
        int m_Honap = 0;
        short m_Hetiora = 0;
        bool m_KeretesIdoadat = false;

        /// <summary>
        /// Rebuilds m_Szabtips from dbclient. aktrec names the record to select again afterwards,
        /// matched by SzabtipAzon; null selects the first row.
        /// </summary>
        private void LoadDataToGrid(EditableSzabtipRecord aktrec)
        {
            m_Szabtips.Clear();
            if (m_IdoadatbolHivtak)
            {
                List<SzabadsagAdatKivalasztashoz> szabtiplista = new List<SzabadsagAdatKivalasztashoz>();
                // Framed mode with a non-null AktualisHavi uses the call that takes m_Honap; every
                // other case uses the call without a month.
                if (m_KeretesIdoadat && m_AktualisHavi != null)
                {
                   szabtiplista = dbclient.GetAllSzabForAlkKapcsAdottHonapNelkul((short)m_Ev, m_AlkKapcs, m_Honap, m_DolgAlkId);
                }
                else
                {
                    szabtiplista = dbclient.GetAllSzabForAlkKapcs((short)m_Ev, m_AlkKapcs,m_DolgAlkId);
                }
          
                foreach (var szabt in szabtiplista)
                {
                    EditableSzabtipRecord rec = new EditableSzabtipRecord(dbclient, new Szabtip { szabtip_azon = szabt.SzabtipAzon, szabtip_megnev = szabt.SzabtipNev, szabtip_arfix = szabt.ArFix});

                    rec.KivehetoNap = szabt.KivehetoNap;
                    // Hours are MasuttKivettOra plus the remaining days times weekly hours over
                    // five. For example, with MasuttKivettOra 8, KivehetoNap 20, MasuttKivettNap 1
                    // and m_Hetiora 40, the result is 8 + 19 * 40 / 5 = 8 + 152 = 160.
                    rec.KivehetoOra = szabt.MasuttKivettOra + (szabt.KivehetoNap - szabt.MasuttKivettNap) * m_Hetiora/5;
                    rec.KivettNap = szabt.KivettNap;
                    rec.KivettOra = szabt.KivettOra;


                    // Adds the current month's taken days and hours for the same SzabtipAzon.
                    // FirstOrDefault yields 0 when there is no match, so unmatched types keep
                    // their values, and only the first match is used.
                    if (m_KeretesIdoadat && m_AktualisHavi != null && m_AktualisHavi.Count > 0)
                    {
                        int napdb = m_AktualisHavi.Where(b => b.SzabtipAzon == rec.SzabtipAzon).Select(b => b.KivettNap).FirstOrDefault();
                        decimal oradb = m_AktualisHavi.Where(b => b.SzabtipAzon == rec.SzabtipAzon).Select(b => b.KivettOra).FirstOrDefault();
                        rec.KivettOra += oradb;
                        rec.KivettNap += napdb;
                    }
                    m_Szabtips.Add(rec);
                }
            }
            else
            {

                // In the plain mode each record from GetAllSzabtip is wrapped without any computed
                // counts.
                List<Szabtip> szabtiplista = dbclient.GetAllSzabtip();

                foreach (var szabt in szabtiplista)
                {
                    EditableSzabtipRecord rec = new EditableSzabtipRecord(dbclient, szabt);
                    m_Szabtips.Add(rec);
                }
            }


            // Assigned through the setter so that bindings and the dependent flags are notified;
            // SetOrder has to run after this, because it sorts this view.
            SzabtipRecords = CollectionViewSource.GetDefaultView(m_Szabtips);

            SetOrder();
            SzabtipRecords.Refresh();
            // Restores the selection. If aktrec is no longer present after the reload, the first
            // row becomes current.
            if (aktrec == null) 
                SzabtipRecords.MoveCurrentToFirst();
            else
            {
                bool ismegvan = false;
                foreach (var rek in SzabtipRecords)
                {
                    if (((EditableSzabtipRecord)rek).SzabtipAzon == aktrec.SzabtipAzon)
                    {
                        SzabtipRecords.MoveCurrentTo(rek);
                        
                        ismegvan = true;
                        break;
                    }
                }

                if (!ismegvan) SzabtipRecords.MoveCurrentToFirst();

            }


        }
        /// <summary>
        /// Clears the sort and adds one ascending key, so only one sort is active at a time; any
        /// m_Sorrend other than 0 or 1 leaves the existing sort as it is. SzabtipRecords must
        /// already be set.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    SzabtipRecords.SortDescriptions.Clear();
                    SzabtipRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("SzabtipMegnev", System.ComponentModel.ListSortDirection.Ascending));
                    break;
                case 1:
                    SzabtipRecords.SortDescriptions.Clear();
                    SzabtipRecords.SortDescriptions.Add(new System.ComponentModel.SortDescription("SzabtipAzon", System.ComponentModel.ListSortDirection.Ascending));
                    break;
            }
        }

 


        /// <summary>
        /// Reloads from dbclient and passes the current record so that it stays selected if its
        /// SzabtipAzon still exists.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {

            EditableSzabtipRecord rec = ((EditableSzabtipRecord)m_SzabtipsView.CurrentItem);

            LoadDataToGrid(rec);

        }

    }
}
