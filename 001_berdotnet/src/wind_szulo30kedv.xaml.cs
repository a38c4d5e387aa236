/*
 * Shows a two-level master/detail editor for one m_Dolgkod key. The constructor stores the key and
 * birth date, loads the Hozzat list into m_Hozzatartozok, and calls LoadDataToGrid to fill
 * m_SzuloKedvs from the data provider. Whenever a Szulo30Kedv row becomes current, whether by user
 * selection or by LoadDataToGrid, LoadDataToSzuloGyerekGrid reloads m_SzuloGyereks with that row's
 * child records. New and modify buttons open modal popups whose Closed handlers fold the result
 * back into the collections, and each master insert, changed edit or delete also calls
 * DolgSzfejSetHibas with the record's SzuloKedvTol date. The control is its own DataContext and
 * raises PropertyChanged by hand, so bindings on the views and the Van* flags follow each change.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;

namespace berdotnet
{
    public partial class wind_szulo30kedv : UserControl, INotifyPropertyChanged
    {
        #region Properties and Backers
        /// <summary>
        /// Key given to the constructor and passed to every provider query and to
        /// DolgSzfejSetHibas; it is not changed after construction.
        /// </summary>
        private int m_Dolgkod = 0;
        /// <summary>
        /// Passed into each EditableSzulo30KedvRecord this control creates, whether it is loaded
        /// from the provider or blank.
        /// </summary>
        private DateTime m_Szuldat;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Default collection view over m_SzuloKedvs. It is assigned in LoadDataToGrid, which the
        /// constructor runs, so the handlers that read it rely on construction having finished.
        /// </summary>
        private ICollectionView m_SzuloKedvsView = null;
        private ObservableCollection<EditableSzulo30KedvRecord> m_SzuloKedvs;
        /// <summary>
        /// Default view over m_SzuloGyereks. It is assigned only inside LoadDataToSzuloGyerekGrid,
        /// which runs once a master row has become current.
        /// </summary>
        private ICollectionView m_SzuloGyereksView = null;
        private ObservableCollection<EditableSzulo30GyerekRecord> m_SzuloGyereks;
        private berdataprovider dbclient = null;

        /// <summary>
        /// Filled once in the constructor and handed to each child popup. Nothing in this control
        /// reloads it afterwards.
        /// </summary>
        private List<EditableHozzatartozoRecord> m_Hozzatartozok = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public wind_szulo30kedv(berdataprovider DBClient, int Dolgkod, DateTime szuldat)
        {
            InitializeComponent();
            // Bindings resolve against this control's own properties, so the manual
            // PropertyChanged raises below are what update the UI.
            this.DataContext = this;

            dbclient = DBClient;
            // Both collections must exist before LoadDataToGrid runs, because it clears and
            // refills them rather than creating them.
            m_SzuloKedvs = new ObservableCollection<EditableSzulo30KedvRecord>();
            m_SzuloGyereks = new ObservableCollection<EditableSzulo30GyerekRecord>();
            m_Dolgkod = Dolgkod;
            m_Szuldat = szuldat;
            m_Hozzatartozok = new List<EditableHozzatartozoRecord>();
            List<Hozzat> res = dbclient.GetHozzatartozoForDolg(m_Dolgkod);
            
            foreach (Hozzat h in res)
            {
                m_Hozzatartozok.Add(new EditableHozzatartozoRecord(dbclient,h));
            }

            // The initial load has no record to restore, so the first row becomes current.
            LoadDataToGrid(Dolgkod,null);
        }
        //*****************************************************************************
        //SzuloKedvRecords-nak a modelja
        public ICollectionView SzuloKedvRecords
        {
            get
            {
                return m_SzuloKedvsView;
            }
            set
            {
                m_SzuloKedvsView = value;

                // Assigning the view also announces VanSzuloKedv and SzuloKedvRecord, because both
                // depend on the same data and would otherwise keep showing stale values.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuloKedvRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzuloKedv"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuloKedvRecord"));
                }
            }
        }
        //*****************************************************************************
        //SzuloGyerekRecords-nak a modelja
        public ICollectionView SzuloGyerekRecords
        {
            get
            {
                return m_SzuloGyereksView;
            }
            set
            {
                m_SzuloGyereksView = value;

                // Also announces VanSzuloGyerek, which is computed from the collection behind this
                // view.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuloGyerekRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzuloGyerek"));
                }
            }
        }
        //*****************************************************************************
        private EditableSzulo30KedvRecord m_SzuloKedvRecord = null;
        public EditableSzulo30KedvRecord SzuloKedvRecord
        {
            get 
            { 
                return m_SzuloKedvRecord; 
            }
            set 
            {
                // The equality guard avoids a redundant notification when the selection handler or
                // LoadDataToGrid assigns the record that is already set.
                if (m_SzuloKedvRecord == value) return;
                m_SzuloKedvRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuloKedvRecord"));
                }
            }
        }

        /// <summary>
        /// Computed from the underlying collection rather than from the view. It has no backing
        /// field, so it only refreshes when a setter or handler raises VanSzuloKedv.
        /// </summary>
        public bool VanSzuloKedv
        {
            get 
            {
                if (m_SzuloKedvs == null) return false;
                return m_SzuloKedvs.Count > 0;
            }
        }
        public bool VanSzuloGyerek
        {
            get 
            {
                if (m_SzuloGyereks == null) return false;
                return m_SzuloGyereks.Count > 0; 
            }
        }

        //*****************************************************************************
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt combinations are handled. While Alt is held, WPF reports the letter in
            // SystemKey and not in Key, which is why the switch reads SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    // Each shortcut raises the button's Click event only while the button is
                    // enabled, so the keyboard follows the same enablement rules as the mouse.
                    case Key.J:
                        //Új Szülő 30 kedv
                        if (UjSzuloKedvButton.IsEnabled) UjSzuloKedvButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjSzuloKedvButton));
                        break;
                    case Key.M:
                        //Szülő 30 kedv módosítás
                        if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        //Szülő 30 kedv törlés
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                }
            }
        }
        //*****************************************************************************
        private void SzuloKedvDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the view's CurrentItem rather than the selection carried in the event args.
            // LoadDataToGrid detaches this handler while it rebuilds, so this runs on selections
            // made outside that reload.
            if (m_SzuloKedvsView.CurrentItem != null)
            {
                SzuloKedvRecord = (EditableSzulo30KedvRecord)SzuloKedvRecords.CurrentItem;
                LoadDataToSzuloGyerekGrid(SzuloKedvRecord);
            }
        }
        //*****************************************************************************
        private void LoadDataToSzuloGyerekGrid(EditableSzulo30KedvRecord aktrec)
        {
            // Clearing the existing collection instead of replacing it keeps the same instance, so
            // GetDefaultView hands back the same view on every load.
            m_SzuloGyereks.Clear();
            List<Szulo30Gyerek> res = dbclient.GetAllSzulo30GyerekForSzulo30Kedv(aktrec.SzuloKedvAzon);
            foreach (Szulo30Gyerek sg in res)
            {
                // Each child record is given the parent's SzuloKedvTol and SzuloKedvIg dates.
                EditableSzulo30GyerekRecord rec = new EditableSzulo30GyerekRecord(dbclient, sg,aktrec.SzuloKedvTol,aktrec.SzuloKedvIg);
                m_SzuloGyereks.Add(rec);
            }
            // Reassigning through the property raises the change notifications even when the view
            // object is the same one as before.
            SzuloGyerekRecords = CollectionViewSource.GetDefaultView(m_SzuloGyereks);
            // The sort is cleared first so repeated loads do not stack duplicate HozzatNev
            // descriptions on the shared view.
            SzuloGyerekRecords.SortDescriptions.Clear();
            SzuloGyerekRecords.SortDescriptions.Add(new SortDescription("HozzatNev", ListSortDirection.Ascending));
            SzuloGyerekRecords.Refresh();
            // Makes the first child current. On an empty list the current item stays null.
            SzuloGyerekRecords.MoveCurrentToFirst();
            if (SzuloGyerekDataGrid.SelectedItem != null) SzuloGyerekDataGrid.ScrollIntoView(SzuloGyerekDataGrid.SelectedItem);
        }
        //*****************************************************************************
        private void UjSzuloKedvButton_Click(object sender, RoutedEventArgs e)
        {
            // A blank record built from the key and birth date. It is flagged UjSzulo30Kedv so the
            // shared Closed handler treats it as an insert.
            EditableSzulo30KedvRecord recirow = new EditableSzulo30KedvRecord(dbclient,m_Dolgkod,m_Szuldat);
            recirow.UjSzulo30Kedv = true;
            Szulo30KedvPopup popupWindow = new Szulo30KedvPopup(dbclient, recirow);
            popupWindow.Owner = Window.GetWindow(this);
            popupWindow.WindowTitle = "Új 30 év alatti anyák kedvezménye";
            // Both the new and modify buttons share this handler, and it tells the two cases apart
            // by the record's UjSzulo30Kedv flag.
            popupWindow.Closed += new EventHandler(Szulo30KedvPopup_Closed);
            popupWindow.ShowDialog();
        }
        //*****************************************************************************
        private void Szulo30KedvPopup_Closed(object sender, EventArgs e)
        {
            Szulo30KedvPopup popupWindow = sender as Szulo30KedvPopup;
            if (popupWindow != null)
            {
                // Only a true DialogResult changes anything. A false or null result leaves the
                // collections and the provider marks untouched.
                if (popupWindow.DialogResult.HasValue && popupWindow.DialogResult.Value)
                {
                    // Insert path: the popup's record is appended as is, without being re-read
                    // from the provider, so its fields are whatever the popup left in it.
                    if (popupWindow.SzuloKedvRecord.UjSzulo30Kedv)
                    {
                        m_SzuloKedvs.Add(popupWindow.SzuloKedvRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("SzuloKedvRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanSzuloKedv"));
                        }
                        SzuloKedvRecords.MoveCurrentTo(popupWindow.SzuloKedvRecord);
                        string hibauz = string.Empty;
                        // Marks with SzamfejtHibalist._30Kedv from the record's SzuloKedvTol date
                        // onward. If the call fails, only the provider's message is shown, and the
                        // added row stays in the grid.
                        if (!dbclient.DolgSzfejSetHibas(m_Dolgkod,popupWindow.SzuloKedvRecord.SzuloKedvTol,(int)SzamfejtHibalist._30Kedv,ref hibauz))
                        {
                            MessageBox.Show("Hiba történt a számfejtések megjelölése közben!" + System.Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                
                    }
                    else
                    {
                        // Edit path: the list is not touched, and DolgSzfejSetHibas runs only when
                        // Valtozott is true.
                        if (popupWindow.SzuloKedvRecord.Valtozott)
                        {
                            string hibauz = string.Empty;
                            if (!dbclient.DolgSzfejSetHibas(m_Dolgkod, popupWindow.SzuloKedvRecord.SzuloKedvTol, (int)SzamfejtHibalist._30Kedv, ref hibauz))
                            {
                                MessageBox.Show("Hiba történt a számfejtések megjelölése közben!" + System.Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                    }
               }
                //Disposable objektumok felszabadítása
                if (popupWindow is IDisposable)
                {
                    (popupWindow as IDisposable).Dispose();
                }
            }
        }
        //*****************************************************************************
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the current record for editing. UjSzulo30Kedv is cleared on the popup's record
            // so that the Closed handler takes the edit path.
            if (SzuloKedvRecords.CurrentItem != null)
            {
                Szulo30KedvPopup popupWindow = new Szulo30KedvPopup(dbclient,(EditableSzulo30KedvRecord)SzuloKedvRecords.CurrentItem);
                popupWindow.Owner = Window.GetWindow(this);
                popupWindow.WindowTitle = "30 év alatti anyák kedvezményének módosítása";
                popupWindow.SzuloKedvRecord.UjSzulo30Kedv = false;
                popupWindow.Closed += new EventHandler(Szulo30KedvPopup_Closed);
                popupWindow.ShowDialog();
                
            }
        }
        //*****************************************************************************
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
             if (SzuloKedvRecords.CurrentItem != null)
             {
                 if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                 {

                     EditableSzulo30KedvRecord rec = (EditableSzulo30KedvRecord)m_SzuloKedvsView.CurrentItem;
                     // SzuloKedvTol is saved before the delete call so the mark can still use the
                     // date afterwards.
                     DateTime szfejdat = rec.SzuloKedvTol;
                     string hibauz = string.Empty;

                     // Passes the record's Record with code 2, the same code the child delete
                     // gives Szulo30GyerekMuv. On failure nothing is marked or reloaded.
                     if (!dbclient.Szulo30KedvMuv(rec.Record, 2,ref hibauz))
                     {
                         MessageBox.Show("Hiba történt törlés közben!" + System.Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                     }
                     else
                     {
                         if (!dbclient.DolgSzfejSetHibas(m_Dolgkod, szfejdat, (int)SzamfejtHibalist._30Kedv, ref hibauz))
                         {
                             MessageBox.Show("Hiba történt a számfejtések megjelölése közben!" + System.Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                         }
                         // Reloads fully rather than removing the single item; because no record
                         // is passed, the first remaining row becomes current. The reload also
                         // runs when the mark call failed.
                         LoadDataToGrid(m_Dolgkod, null);
                     }
                 }
             }
        }
        //*****************************************************************************
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableSzulo30KedvRecord rec = (EditableSzulo30KedvRecord)m_SzuloKedvsView.CurrentItem;//Újra betöltés előtt eltároljuk, hogy a végén vissza tudjuk állitani az adott rekordra
            // If the saved row is no longer returned by the provider, LoadDataToGrid falls back to
            // the first row.
            LoadDataToGrid(m_Dolgkod, rec);
        }
        //*****************************************************************************
        private void LoadDataToGrid(int Dolgkod, EditableSzulo30KedvRecord aktrec)
        {
            // Detaching SelectionChanged during the rebuild stops Clear and the refill from
            // triggering child loads for passing selections. It is reattached at the end of the
            // method.
            SzulokedvDataGrid.SelectionChanged -= SzuloKedvDataGrid_SelectionChanged;
            m_SzuloKedvs.Clear();
          
            List<Szulo30Kedv> res = dbclient.GetSzulo30KedvForDolg(Dolgkod);
            foreach (Szulo30Kedv sur in res)
            {
                EditableSzulo30KedvRecord rec = new EditableSzulo30KedvRecord(dbclient, sur,m_Szuldat);
                m_SzuloKedvs.Add(rec);

            }
            // Assigned through the property so the view, VanSzuloKedv and SzuloKedvRecord
            // notifications fire after the refill.
            SzuloKedvRecords = CollectionViewSource.GetDefaultView(m_SzuloKedvs);
            SzuloKedvRecords.Refresh();
            if (aktrec == null)
                SzuloKedvRecords.MoveCurrentToFirst();
            else
            {
                bool ertek = false;
                foreach (EditableSzulo30KedvRecord item in SzuloKedvRecords)
                {
                    // Matches on Record.szkedv_azon because the reloaded rows are new objects, so
                    // a reference comparison with aktrec would never match. For example, a saved
                    // row whose szkedv_azon is 5 is found again among the fresh rows by that
                    // value.
                    if (item.Record.szkedv_azon == aktrec.Record.szkedv_azon)
                    {
                        SzuloKedvRecords.MoveCurrentTo(item);
                        ertek = true;
                        break;
                    }
                }
                if (!ertek)
                    SzuloKedvRecords.MoveCurrentToFirst();
            }
            // When a row is current, the child grid is loaded for it. Otherwise SzuloKedvRecord
            // becomes a blank new record, so bindings on it still have an object, and the child
            // list is emptied.
            if ((EditableSzulo30KedvRecord)SzuloKedvRecords.CurrentItem != null)
            {
                SzuloKedvRecord = (EditableSzulo30KedvRecord)SzuloKedvRecords.CurrentItem;
                LoadDataToSzuloGyerekGrid(SzuloKedvRecord);
            }
            else
            {
                SzuloKedvRecord = new EditableSzulo30KedvRecord(dbclient, m_Dolgkod,m_Szuldat);
                m_SzuloGyereks.Clear();
            }

            // Scrolls only when the grid has a selected item; an empty result skips it.
            if (SzulokedvDataGrid.SelectedItem != null) SzulokedvDataGrid.ScrollIntoView(SzulokedvDataGrid.SelectedItem);
            SzulokedvDataGrid.SelectionChanged += SzuloKedvDataGrid_SelectionChanged;
        }
        #endregion

        /// <summary>
        /// Never raised through PropertyChanged. m_Hozzatartozok changes only in the constructor.
        /// </summary>
        public bool VanHozzatartozo
        {
            get
            {
                return (m_Hozzatartozok.Count > 0);
            }
        }



        //*****************************************************************************
        private void UjSzuloGyerekButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_SzuloKedvsView.CurrentItem != null)
            {
                SzuloKedvRecord = (EditableSzulo30KedvRecord)SzuloKedvRecords.CurrentItem;
                // The new child is tied to the current master's SzuloKedvAzon and carries its
                // SzuloKedvTol and SzuloKedvIg dates, just as loaded children do.
                EditableSzulo30GyerekRecord recirow = new EditableSzulo30GyerekRecord(dbclient,m_Dolgkod,SzuloKedvRecord.SzuloKedvAzon,SzuloKedvRecord.SzuloKedvTol,SzuloKedvRecord.SzuloKedvIg);
                recirow.UjSzulo30Gyerek = true;
                // Receives the Hozzat records loaded at construction.
                SzuloGyerekPopup popupWindow = new SzuloGyerekPopup(dbclient, recirow,m_Hozzatartozok);
                popupWindow.Owner = Window.GetWindow(this);
                popupWindow.WindowTitle = "30 év alatti anyák kedvezményére jogosító gyermek/magzat";
                popupWindow.Closed += new EventHandler(Szulo30GyerekPopup_Closed);
                popupWindow.ShowDialog();
            }
        }
        //*****************************************************************************
        private void Szulo30GyerekPopup_Closed(object sender, EventArgs e)
        {
            SzuloGyerekPopup popupWindow = sender as SzuloGyerekPopup;
            if (popupWindow != null)
            {
                if (popupWindow.DialogResult.HasValue && popupWindow.DialogResult.Value)
                {
                    // Only inserts are handled here. For a child edit there is no list change, and
                    // this handler makes no DolgSzfejSetHibas call for child changes.
                    if (popupWindow.SzuloGyerekRecord.UjSzulo30Gyerek)
                    {
                        m_SzuloGyereks.Add(popupWindow.SzuloGyerekRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("SzuloGyerekRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanSzuloGyerek"));
                        }
                        // Makes the newly added child current in its view.
                        SzuloGyerekRecords.MoveCurrentTo(popupWindow.SzuloGyerekRecord);
                    }
                }
            }
        }
        //*****************************************************************************
        private void SzuloGyerekTorolButton_Click(object sender, RoutedEventArgs e)
        {
            if ((EditableSzulo30GyerekRecord)m_SzuloGyereksView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableSzulo30GyerekRecord rec = (EditableSzulo30GyerekRecord)m_SzuloGyereksView.CurrentItem;
                    string hibauz = string.Empty;
                    // The row is removed from the list only after the provider reports success, so
                    // a failed delete leaves the grid unchanged.
                    if (!dbclient.Szulo30GyerekMuv(rec.Record, 2,ref hibauz))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + System.Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        // Removed locally instead of reloaded, which keeps the remaining rows and
                        // their HozzatNev sort order.
                        m_SzuloGyereks.Remove(rec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("SzuloGyerekRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanSzuloGyerek"));
                        }
                    }
                }
            }
        }
        //*****************************************************************************
    }
}
