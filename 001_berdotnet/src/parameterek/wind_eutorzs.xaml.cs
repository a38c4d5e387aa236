/*
 * A WPF user control that shows EU countries in one grid and the hourly minimum wages of the
 * selected country in a second grid. It also lets the user add, edit, delete and reload those
 * records. The control is its own DataContext and exposes both lists as ICollectionView properties
 * over observable collections that are cleared and refilled on each load. Every data operation
 * branches on whether prgvar.Aktidoszak_id is below prgvar.EUValtEv. Below it, the old tables and
 * the string key EUAzon are used; otherwise the new tables and the integer key UJEUAzon are used.
 * Adding and editing run in modal popups, and their Closed handlers update the local collections
 * instead of reloading from the database.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;
using System.Collections.ObjectModel;

namespace berdotnet.parameterek
{
    /// <summary>
    /// Interaction logic for wind_eutorzs.xaml
    /// </summary>
    public partial class wind_eutorzs : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised for the two view properties and for the VanEUOrszag and VanOraber flags, which
        /// have no setters and change only when one of these notifications is raised explicitly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every database read and write goes through this provider, and it is also handed to each
        /// editable record and popup.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Created once in the constructor and only cleared and refilled afterwards, so the default
        /// view taken over it stays tied to the same collection across reloads.
        /// </summary>
        private ObservableCollection<EditableEUTorzsRecord> m_EUTorzs;
        private ObservableCollection<EditableEUOraberRecord> m_EUOrabers;
        /// <summary>
        /// Hold the default views that the grids bind to; the handlers read CurrentItem from them
        /// to know the selected country or wage.
        /// </summary>
        private ICollectionView m_EUTorzsView = null;
        private ICollectionView m_EUOrabersView = null;

        public wind_eutorzs(berdataprovider DBClient)
        {
            InitializeComponent();
            // With the control as its DataContext, the XAML bindings resolve EUTorzsRecords,
            // EUOraberRecords and the flag properties directly on this instance.
            this.DataContext = this;
            dbclient = DBClient;

            m_EUTorzs = new ObservableCollection<EditableEUTorzsRecord>();
            m_EUOrabers = new ObservableCollection<EditableEUOraberRecord>();

            // Mode check used throughout the control: with Aktidoszak_id 5 and EUValtEv 7 the
            // old-mode loader runs; with Aktidoszak_id 7 or higher the new-mode loader runs.
            if (prgvar.Aktidoszak_id < prgvar.EUValtEv)
            {
                LoadDataToGrid(null);
            }
            else
            {
                LoadDataToGridUJ(null);
                // The AzonositoOszlop column is hidden only in new mode; KellAzonosito exposes the
                // same condition to bindings as a bool.
                AzonositoOszlop.Visibility = Visibility.Collapsed;
            }
        }

        public ICollectionView EUTorzsRecords
        {
            get
            {
                return m_EUTorzsView;
            }
            set
            {
                m_EUTorzsView = value;
                // Both names are raised because a new view is assigned right after a reload, which
                // may change whether any country exists.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("EUTorzsRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanEUOrszag"));
                }
            }
        }

        public ICollectionView EUOraberRecords
        {
            get
            {
                return m_EUOrabersView;
            }
            set
            {
                m_EUOrabersView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("EUOraberRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanOraber"));
                }
            }
        }

        /// <summary>
        /// Counts the backing collection, so it is true as soon as one record is loaded; a null
        /// collection yields false.
        /// </summary>
        public bool VanEUOrszag
        {
            get
            {
                if (m_EUTorzs == null) return false;
                else return m_EUTorzs.Count > 0;
            }
        }

        public bool VanOraber
        {
            get
            {
                if (m_EUOrabers == null) return false;
                else return m_EUOrabers.Count > 0;
            }
        }

        public bool KellAzonosito
        {
            get
            {
                return prgvar.Aktidoszak_id < prgvar.EUValtEv;
            }
        }

        /// <summary>
        /// Collapsed only in old mode when IsMinovels is false; new mode always shows the bound
        /// element.
        /// </summary>
        public Visibility Minovels
        {
            get
            {
                if (prgvar.IsMinovels || !(prgvar.Aktidoszak_id < prgvar.EUValtEv)) return Visibility.Visible;
                else return Visibility.Collapsed;
            }
            
        }

        //Adatbázisból beolvasás, táblázat feltöltés
        private void LoadDataToGrid(EditableEUTorzsRecord aktrec)
        {
            // Clearing rather than replacing the collection keeps the existing view and bindings
            // attached to it.
            m_EUTorzs.Clear();

            List<EUTorz> eutorzslist = dbclient.GetAllEUTorzs();
            
            foreach (EUTorz eulistrecord in eutorzslist)
            {
                EditableEUTorzsRecord newEditableRecord = new EditableEUTorzsRecord(dbclient, eulistrecord);
                m_EUTorzs.Add(newEditableRecord);
            }

            // CollectionViewSource returns the same cached default view for the same collection,
            // so this assignment mainly serves to raise the change notifications.
            EUTorzsRecords = CollectionViewSource.GetDefaultView(m_EUTorzs);
            EUTorzsRecords.Refresh();
            if (aktrec == null) EUTorzsRecords.MoveCurrentToFirst();
            else
            {
                // The records were just rebuilt as new objects, so the previous selection is found
                // again by its EUAzon key. For example, if key "X" was selected and is still
                // present, it becomes current again; if it was deleted meanwhile, the first row is
                // selected instead.
                bool talalt = false;
                foreach (EditableEUTorzsRecord rec in EUTorzsRecords)
                {
                    if (rec.EUAzon == aktrec.EUAzon)
                    {
                        EUTorzsRecords.MoveCurrentTo(rec);
                        talalt = true;
                        break;
                    }
                }
                if (!talalt) EUTorzsRecords.MoveCurrentToFirst();
            }
            // CurrentItem is null when no country was loaded; in that case the wage grid is not
            // reloaded and keeps its earlier rows.
            EditableEUTorzsRecord akteurekord = (EditableEUTorzsRecord)(EUTorzsRecords.CurrentItem);
            if (akteurekord != null)
            {
                LoadDataToOraGrid(akteurekord.EUAzon);
            }
        }

        /// <summary>
        /// Same flow as LoadDataToGrid but reads the new country table and matches the previous
        /// selection by the integer UJEUAzon key.
        /// </summary>
        private void LoadDataToGridUJ(EditableEUTorzsRecord aktrec)
        {
            m_EUTorzs.Clear();

            List<UJEUTorz> eutorzslist = dbclient.GetAllUjEUTorzs();

            foreach (UJEUTorz eulistrecord in eutorzslist)
            {
                EditableEUTorzsRecord newEditableRecord = new EditableEUTorzsRecord(dbclient, eulistrecord);
                m_EUTorzs.Add(newEditableRecord);
            }

            EUTorzsRecords = CollectionViewSource.GetDefaultView(m_EUTorzs);
            EUTorzsRecords.Refresh();
            if (aktrec == null) EUTorzsRecords.MoveCurrentToFirst();
            else
            {
                bool talalt = false;
                foreach (EditableEUTorzsRecord rec in EUTorzsRecords)
                {
                    if (rec.UJEUAzon == aktrec.UJEUAzon)
                    {
                        EUTorzsRecords.MoveCurrentTo(rec);
                        talalt = true;
                        break;
                    }
                }
                if (!talalt) EUTorzsRecords.MoveCurrentToFirst();
            }
            EditableEUTorzsRecord akteurekord = (EditableEUTorzsRecord)(EUTorzsRecords.CurrentItem);
            if (akteurekord != null)
            {
                LoadDataToOraGridUj(akteurekord.UJEUAzon);
            }
        }


        //Adatbázisból beolvasás, táblázat feltöltés
        private void LoadDataToOraGrid(string euazon)
        {
            // Replaces the wage list with the wages of one country, identified by its old-mode
            // string key.
            m_EUOrabers.Clear();

            List<EUOraber> eulistaelemek = dbclient.GetAllEUOraberForOrszag(euazon);

            foreach (EUOraber eulistrecord in eulistaelemek)
            {
                EditableEUOraberRecord newEditableRecord = new EditableEUOraberRecord(dbclient, eulistrecord);
                m_EUOrabers.Add(newEditableRecord);
            }

            EUOraberRecords = CollectionViewSource.GetDefaultView(m_EUOrabers);
            EUOraberRecords.Refresh();
        }

        /// <summary>
        /// New-mode counterpart that filters wages by the integer UJEUAzon key.
        /// </summary>
        private void LoadDataToOraGridUj(int ujeuazon)
        {
            m_EUOrabers.Clear();

            List<UJEUOraber> eulistaelemek = dbclient.GetAllUjEUOraberForOrszag(ujeuazon);

            foreach (UJEUOraber eulistrecord in eulistaelemek)
            {
                EditableEUOraberRecord newEditableRecord = new EditableEUOraberRecord(dbclient, eulistrecord);
                m_EUOrabers.Add(newEditableRecord);
            }

            EUOraberRecords = CollectionViewSource.GetDefaultView(m_EUOrabers);
            EUOraberRecords.Refresh();
        }

        /// <summary>
        /// Reads the selection from the view's CurrentItem rather than from the event arguments,
        /// then reloads the wages with the key that belongs to the active mode.
        /// </summary>
        private void EUTorzsListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EditableEUTorzsRecord akteurekord = (EditableEUTorzsRecord)(m_EUTorzsView.CurrentItem);
            if (akteurekord != null)
            {
                if (prgvar.Aktidoszak_id < prgvar.EUValtEv)
                {
                    LoadDataToOraGrid(akteurekord.EUAzon);
                }
                else
                {
                    LoadDataToOraGridUj(akteurekord.UJEUAzon);
                }
            }
        }

        private void UjEUButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh record built only from the provider; setting UjEUTorzs to true tells the
            // Closed handler to append the result to the list.
            EUTorzsPopup popup = new EUTorzsPopup(dbclient, new EditableEUTorzsRecord(dbclient));
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új ország";
            popup.EUTorzsRecord.UjEUTorzs = true;
            popup.Closed += EUTorzsPopup_Closed;
            popup.ShowDialog();
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_EUTorzsView.CurrentItem != null)
            {
                // The popup receives the selected instance itself, so its edits change the row
                // already in the collection.
                EUTorzsPopup popup = new EUTorzsPopup(dbclient, (EditableEUTorzsRecord)m_EUTorzsView.CurrentItem);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Ország módosítás";
                popup.EUTorzsRecord.UjEUTorzs = false;
                popup.Closed += EUTorzsPopup_Closed;
                popup.ShowDialog();
            }
        }


        /// <summary>
        /// Detaches itself first so the closed popup is not kept referenced by this control.
        /// Nothing happens unless DialogResult is true.
        /// </summary>
        void EUTorzsPopup_Closed(object sender, EventArgs e)
        {
            EUTorzsPopup sdr = sender as EUTorzsPopup;
            if (sdr != null)
            {
                sdr.Closed -= EUTorzsPopup_Closed;
                if (sdr.DialogResult.HasValue && sdr.DialogResult.Value == true)
                {
                    if (sdr.EUTorzsRecord.UjEUTorzs)
                    {
                        // A new country is wrapped from the popup's Record into a new editable
                        // record, appended and made current. An edited country only needs a view
                        // refresh, because the popup changed the shared instance.
                        EditableEUTorzsRecord newEulistaRecord = new EditableEUTorzsRecord(dbclient, sdr.EUTorzsRecord.Record);
                        m_EUTorzs.Add(newEulistaRecord);
                        EUTorzsRecords.MoveCurrentTo(newEulistaRecord);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("EUTorzsRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanEUOrszag"));
                        }
                    }
                    else
                    {
                        EUTorzsRecords.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Deletion is refused while wages exist for the country, checked by the key of the current mode;
        /// the value 2 passed to the table operation selects deletion.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableEUTorzsRecord akteurekord = (EditableEUTorzsRecord)(m_EUTorzsView.CurrentItem);
            if (akteurekord != null)
            {
                // In old mode the provider answers whether wages exist for the key; in new mode
                // the wages of the country are fetched and counted.
                if (prgvar.Aktidoszak_id < prgvar.EUValtEv ? dbclient.VanBerEUTorzshoz(akteurekord.EUAzon) : dbclient.GetAllUjEUOraberForOrszag(akteurekord.UJEUAzon).Count > 0)
                {
                    MessageBox.Show("Az ország nem törölhető mert már van órabér rögzítve hozzá!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        // The provider fills this text by reference when the operation fails, and
                        // it is appended to the error message.
                        string hibauz = string.Empty;

                        bool hibavolt = false;
                        if (prgvar.Aktidoszak_id < prgvar.EUValtEv)
                        {
                            EUTorz eutorzselem = new EUTorz { eu_azon = akteurekord.EUAzon, eu_nev = akteurekord.EUNev };
                            hibavolt = !dbclient.EUTorzsMuv(eutorzselem, 2, ref hibauz);
                        }
                        else
                        {
                            UJEUTorz eutorzselem = new UJEUTorz { eu_nev = akteurekord.EUNev, ujeu_azon = akteurekord.UJEUAzon };
                            hibavolt = !dbclient.UjEUTorzsMuv(eutorzselem, 2, ref hibauz);
                        }
                        if (hibavolt)
                        {
                            MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibauz, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            // The row is removed locally only after the database operation reports
                            // success, so a failed delete leaves the grid unchanged.
                            m_EUTorzs.Remove(akteurekord);
                            if (PropertyChanged != null)
                            {
                                PropertyChanged(this, new PropertyChangedEventArgs("EUTorzsRecords"));
                                PropertyChanged(this, new PropertyChangedEventArgs("VanEUOrszag"));
                            }

                        }
                    }
                }
            }
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The current country is captured before the reload so the loader can select it again
            // by key; when nothing is selected, the loader falls back to the first row.
            EditableEUTorzsRecord akteurekord = (EditableEUTorzsRecord)(m_EUTorzsView.CurrentItem);
            if (prgvar.Aktidoszak_id < prgvar.EUValtEv)
            {
                LoadDataToGrid(akteurekord);
            }
            else
            {
                LoadDataToGridUJ(akteurekord);
            }
        }

        private void UjBerButton_Click(object sender, RoutedEventArgs e)
        {
            // Both keys of the selected country are copied into the new wage record, so the popup
            // has the right key in either mode.
            EUOraberPopup popup = new EUOraberPopup(dbclient, new EditableEUOraberRecord(dbclient));
            popup.EUOraberRecord.EUAzon = ((EditableEUTorzsRecord)m_EUTorzsView.CurrentItem).EUAzon;
            popup.EUOraberRecord.UJEUAzon = ((EditableEUTorzsRecord)m_EUTorzsView.CurrentItem).UJEUAzon;
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új minimál bér megadása";
            // UjOraber marks the record as new, so the Closed handler appends it to the wage list.
            popup.EUOraberRecord.UjOraber = true;
            popup.Closed += wind_EUOraberPopup_Closed;
            popup.ShowDialog();
        }

        private void BerModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_EUOrabersView.CurrentItem != null)
            {
                EUOraberPopup popup = new EUOraberPopup(dbclient, (EditableEUOraberRecord)m_EUOrabersView.CurrentItem);
                popup.Owner = Window.GetWindow(this);
                popup.WindowTitle = "Minimál bér módosítása";
                popup.EUOraberRecord.UjOraber = false;
                popup.Closed += wind_EUOraberPopup_Closed;
                popup.ShowDialog();
            }
        }

        /// <summary>
        /// A confirmed new wage is appended as the same instance the popup edited. A confirmed edit
        /// needs no further step, because that row's record was changed in place.
        /// </summary>
        void wind_EUOraberPopup_Closed(object sender, EventArgs e)
        {
            EUOraberPopup sdr = sender as EUOraberPopup;
            if (sdr != null)
            {
                sdr.Closed -= wind_EUOraberPopup_Closed;
                if (sdr.DialogResult.HasValue && sdr.DialogResult.Value == true)
                {
                    if (sdr.EUOraberRecord.UjOraber)
                    {
                        m_EUOrabers.Add(sdr.EUOraberRecord);

                        // Only VanOraber is raised here, since appending to the observable
                        // collection already updates the grid bound to its view.
                        PropertyChanged(this, new PropertyChangedEventArgs("VanOraber"));

                    }
                }
            }
        }
    }
}
