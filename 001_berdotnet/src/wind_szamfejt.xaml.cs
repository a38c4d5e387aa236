/*
 * Shows the payroll calculation (szfej) records of one employment record for one year in a grid,
 * newest first, and lets the user reload, create, delete, switch a record to manual, and browse
 * its history. The constructor stores the data provider and records, then loads the list through
 * LoadDataToGrid, which refills the shared observable collection and rebinds the sorted view.
 * Button handlers act on the view's current item and call the data provider. They then raise
 * PropertyChanged for the derived flags VanSzfej, KeziElerheto, OnellElerheto and VanElozmeny, so
 * bound controls update. A new record comes back through the close event of a modal popup, after
 * which the calculation window opens unless one with the same name is already open.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Ionic.Zlib;
using BerKifejezesKiertekelo;

namespace berdotnet
{
    /// <summary>
    /// Dolgozó számfejtés lapja. A Szamfejt_main-ban vannak az egyes dolgozóknál levő számfejtések. Itt lehet épp aktívalni az egyes szfejeket.
    /// Kétszer is megcsináltam ezt, mert az első (Szamfejt_main) nem tette lehetővé a felületről a szfejek hozzáadogatását -- önálló objektumot csináltam belőle.
    /// </summary>
    public partial class wind_szamfejt : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list behind the grid: LoadDataToGrid clears and refills it, a new record is
        /// appended and a deleted one removed, and VanSzfej and OnellElerheto read its count.
        /// </summary>
        private ObservableCollection<EditableSzfejRecord> m_Szfejs; /* A szfejek */
        private EditableDolgAlkRecord m_DolgAlkRecord;
        private EditableDolgozoRecord m_DolgRecord;
        /// <summary>
        /// Sorted view over m_Szfejs whose current item is the record every action works on; it is
        /// null until the first load, and the flag properties return false while it is null.
        /// </summary>
        private ICollectionView m_SzfejsView = null; /* A feslsorolt szfejek gridcontrolljába pakolva */
        private berdataprovider dbclient = null;
        /// <summary>
        /// Year passed to GetSzfejForDolgAlk both on the first load and on every reload.
        /// </summary>
        private int m_Ev; /* Számfejtéshez a tárgyév */
        private bool m_Onellenorzes; /* Önellenőrzés van-e? */

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_szamfejt(berdataprovider DBClient, int ev, EditableDolgozoRecord dolgrec, EditableDolgAlkRecord dolgalkrec, bool onellenorzes)
        {
            InitializeComponent();
            // The control is its own DataContext, so the XAML binds directly to SzfejRecords and
            // the flag properties.
            DataContext = this;
            dbclient = DBClient;
            m_Ev = ev;
            // The collection has to exist before LoadDataToGrid runs, because that method starts
            // by clearing it.
            m_Szfejs = new ObservableCollection<EditableSzfejRecord>();
            m_DolgAlkRecord = dolgalkrec;
            m_DolgRecord = dolgrec;
            m_Onellenorzes = onellenorzes;
            // Passing null as the record to restore makes the first load select the top row, which
            // is the newest record.
            LoadDataToGrid(m_DolgAlkRecord.DolgAlkId, ev, null);
        }

        /// <summary>
        /// Setting the view also announces VanSzfej and OnellElerheto, because both depend on the
        /// freshly loaded collection; LoadDataToGrid sets it on every load.
        /// </summary>
        public ICollectionView SzfejRecords
        {
            get { return m_SzfejsView; }
            set
            {
                m_SzfejsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzfejRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzfej"));
                    PropertyChanged(this, new PropertyChangedEventArgs("OnellElerheto"));
                }
            }
        }

        /// <summary>
        /// True once at least one record is in the backing collection.
        /// </summary>
        public bool VanSzfej 
        {
            get 
            {
                if (m_Szfejs == null) return false;
                else return (m_Szfejs.Count > 0); 
            }
        }

        /// <summary>
        /// An id of 0 counts the same as having no employment record at all.
        /// </summary>
        public bool VanDolgAlk
        {
            get
            {
                if (m_DolgAlkRecord == null || m_DolgAlkRecord.DolgAlkId == 0) return false;
                else return true;
            }
        }


        /// <summary>
        /// Starts from the constructor argument; the setter notifies bindings.
        /// </summary>
        public bool Onellenorzes
        {
            get
            {
                return m_Onellenorzes;
                
            }
            set
            {
                m_Onellenorzes = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Onellenorzes"));
            }
        }

        /// <summary>
        /// Újra beolvassa a listát
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // The selected record is kept so that LoadDataToGrid can select the same date again
            // after the reload.
            EditableSzfejRecord szfej = (EditableSzfejRecord)m_SzfejsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkRecord.DolgAlkId, m_Ev, szfej);
        }

        /// <summary>
        /// Dolgozó számfejtéseinek dátum szerint csökkenő sorrendben való betöltése a gridbe.
        /// </summary>
        private void LoadDataToGrid(int DolgAlkId, int ev, EditableSzfejRecord aktrec)
        {
            // The same collection instance is cleared and refilled rather than replaced, so the
            // grid keeps working through the same default view.
            m_Szfejs.Clear();
            List<Szfej> szfejek = dbclient.GetSzfejForDolgAlk(DolgAlkId, ev);
            foreach (Szfej rec in szfejek)
            {
                EditableSzfejRecord srec = new EditableSzfejRecord(dbclient, rec);
                m_Szfejs.Add(srec);
            }
            SzfejRecords = CollectionViewSource.GetDefaultView(m_Szfejs);
            // GetDefaultView returns the cached view for this collection, so without clearing,
            // each reload would add another identical sort description.
            SzfejRecords.SortDescriptions.Clear();
            // Only the view is sorted, by FejDatum descending; the collection itself keeps the
            // order the data provider returned.
            SzfejRecords.SortDescriptions.Add(new SortDescription("FejDatum", ListSortDirection.Descending));
            SzfejRecords.Refresh();
            // With no record to restore, the newest one becomes current; on an empty list there is
            // then no current item.
            if (aktrec == null) SzfejRecords.MoveCurrentToFirst();
            else
            {
                bool volt = false;
                // Iterating the view visits items in sorted order. Matching is by fej_datum
                // because the reloaded records are new objects, so the old reference cannot be
                // found directly.
                foreach (EditableSzfejRecord rec in SzfejRecords)
                {
                    if (rec.Record.fej_datum == aktrec.Record.fej_datum)
                    {
                        SzfejRecords.MoveCurrentTo(rec);
                        volt = true;
                        break;
                    }
                } 
                // If no reloaded record has the previous date, selection falls back to the newest
                // record.
                if (!volt) SzfejRecords.MoveCurrentToFirst();
            }
        }

        /// <summary>
        /// Létrehozza az új szfej pop-upot. Ha a dolgozónak lejárt a határozott idejű szerződése vagy kilépett, akkor rákérdez.
        /// </summary>
        private void UjSzfejButton_Click(object sender, RoutedEventArgs e)
        {
            if (prgvar.IsDemo)
            {
                // The check is against the loaded count: with 0 or 1 records creation goes on,
                // with 2 or more it is refused.
                if (m_Szfejs.Count > 1)
                {
                    MessageBox.Show("Demó üzemmódban több számfejtés nem hozható létre!");
                    return;
                }
            }

            // yes turns false as soon as the user cancels a question, and the second question is
            // asked only if the first was accepted.
            bool yes = true;
            // HatarDatum is nullable, so the comparison is made only when a date exists; a date
            // before today means the fixed-term contract has ended.
            if (m_DolgAlkRecord.HatarDatum != null && m_DolgAlkRecord.HatarDatum < DateTime.Today)
            {
                if (MessageBox.Show("A dolgozónak lejárt a határozott idejű munkaszerződése. Biztos, hogy szeretne számfejtést készíteni neki?","Kérdés",MessageBoxButton.OKCancel,MessageBoxImage.Question) == MessageBoxResult.Cancel)
                {
                    yes = false;
                }
            }
            // nem elég a dátumra nézni, ki is léptetik.
            if (yes && m_DolgAlkRecord.DolgAlkKilep != null)
            {
                if (MessageBox.Show("Megszűnt alkalmazás módra szeretne számfejteni?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                {
                    yes = false;
                }
            }
            if (yes)
            {
                // The popup gets a fresh record built from the employment record, plus the weekly
                // hours, or 0 when Hetiora is null.
                UjSzamfejtPopup ujszfej = new UjSzamfejtPopup(dbclient, new EditableSzfejRecord(dbclient, m_DolgAlkRecord.Record), m_DolgAlkRecord.Hetiora == null ? (short)0 : m_DolgAlkRecord.Hetiora.Value);
                ujszfej.Owner = Window.GetWindow(this);
                ujszfej.WindowTitle = "Új Számfejtés";
                // The result is handled in UjSzamfejtPopup_Closed, attached before ShowDialog so
                // it runs when the modal dialog closes.
                ujszfej.Closed += new EventHandler(UjSzamfejtPopup_Closed);
                ujszfej.ShowDialog();
            }
        }

        /// <summary>
        /// Megnézi, hogy van-e már ilyen nevű nyitott ablak. Ha van, aktiválja.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool Vanilyenablak(string name)
        {
            // Searches the application's open windows by their Name property and brings the first
            // match to the front.
            foreach (Window win in Application.Current.Windows)
            {
                if (win.Name == name)
                {
                    win.Activate();
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Ha létrejött az új számfejtés rekordja, akkor elsődlegesen a számfejtési ablakot kell megjeleníteni.
        /// Itt csak a rekordot hozzuk létre, a számfejtési űrlap meg fog hívódni, és ott hozzuk létre a számfejtést.
        /// </summary>
        private void UjSzamfejtPopup_Closed(object sender, EventArgs e)
        {
            UjSzamfejtPopup ujszfej = sender as UjSzamfejtPopup;
            if (ujszfej != null)
            {
                // Detaching the handler stops the popup's event from keeping a reference to this
                // control.
                ujszfej.Closed -= new EventHandler(UjSzamfejtPopup_Closed);
                // DialogResult is a nullable bool, and only an explicit true counts as
                // confirmation.
                if (ujszfej.DialogResult != null && ujszfej.DialogResult.Value)
                {
                    // When UjSzfej is set, the record is appended and the calculation window
                    // opened; otherwise only the view is refreshed.
                    if (ujszfej.SzfejRecord.UjSzfej)
                    {
                        EditableSzfejRecord s = new EditableSzfejRecord(dbclient, ujszfej.SzfejRecord.Record);
                        // The view's sort description places the appended record by FejDatum, and
                        // the observable collection updates the grid.
                        m_Szfejs.Add(s);
                        SzfejRecords.MoveCurrentTo(s);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("SzfejRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanSzfej"));
                        }
                        // If a window named SzamfejtesWindow is already open, it is activated
                        // instead of opening a second one.
                        if (!Vanilyenablak("SzamfejtesWindow"))
                        {
                            // The flag is set on the new wrapper too, so the calculation window
                            // receives the record marked as new.
                            s.UjSzfej = true;
                            berdotnet.dolgozok.SzamfejtesWindow s1 = new berdotnet.dolgozok.SzamfejtesWindow(dbclient, m_DolgRecord, m_DolgAlkRecord, s);
                            // This is the name Vanilyenablak looks for on later calls.
                            s1.Name = "SzamfejtesWindow";
                            s1.ShowDialog(); 
                        }
                    }
                    else
                    {
                        SzfejRecords.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Törli a számfejtést, ha nincs hozzá előzmény.
        /// Megjegyzés: Régen itt volt egy letiltásokat törlő rész, de beépítettem a szamfejTable triggerébe, így itt nem kell csinálni semmit
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableSzfejRecord rec = (EditableSzfejRecord) SzfejRecords.CurrentItem;
            if (SzfejRecords.CurrentItem != null)
            {
                // A version value above 1 for this employment id and date counts as existing
                // history and blocks deletion; otherwise deletion goes ahead after the user
                // confirms.
                if (dbclient.UjSzamfejtesKorrekcioVerzio(rec.DolgAlkId, rec.FejDatum) > 1)
                {
                    MessageBox.Show("A számfejtés nem törölhető, mert van hozzá előzmény!", "Hiba",MessageBoxButton.OK,MessageBoxImage.Error);
                }
                else
                {
                    if (MessageBox.Show("A számfejtés törlése a levont letiltások és a munkaszámos felbontás törlését vonja maga után, befolyásolhatja a már megtörtént utalást, apeh bevallást, könyvelést." + Environment.NewLine +
                        "Biztosan törölni szeretné a számfejtést?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                    {
                        string msg = String.Empty;
                        // SzfejMuv takes the operation as an int from the CRUD enum and returns
                        // whether it succeeded; msg is shown to the user on failure.
                        if (dbclient.SzfejMuv(rec.Record, (int)CRUD.Delete, ref msg))
                        {
                            MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            // The record leaves the grid only after the database delete has
                            // succeeded.
                            m_Szfejs.Remove(rec);
                        }
                        else
                        {
                            MessageBox.Show("Hiba történt az adatok törlése közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Átállítja a susát kézi számfejtésre. 
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, the menu item does nothing.
            if (SzfejRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Amennyiben átállítja a számfejtést kézi számfejtésre a továbbiakban már nem lesz lehetősége visszaállítani. Biztos, hogy átállítja kézi számfejtésre?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    string msg = String.Empty;
                    EditableSzfejRecord rec = (EditableSzfejRecord)SzfejRecords.CurrentItem;
                    // Kezi is set on the record before the Update sends it to the data provider.
                    rec.Kezi = true;
                    if (!dbclient.SzfejMuv(rec.Record, (int)CRUD.Update, ref msg))
                    {
                        MessageBox.Show("Hiba történt az adatok módosítása közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    // KeziElerheto is announced again so bindings see the record's new manual
                    // state.
                    if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("KeziElerheto"));
                }
            }
        }

        /// <summary>
        /// Elérhető-e a kézi state. Ha nem elérhető, akkor az a szfej már kézi, tehát nem lehet rajta szétszámfejteni!
        /// </summary>
        public bool KeziElerheto
        {
            get
            {
                // False when nothing is selected, and false when the selected record is already
                // manual.
                if (m_SzfejsView != null && m_SzfejsView.CurrentItem != null) 
                {
                    if (((EditableSzfejRecord)m_SzfejsView.CurrentItem).Kezi) return false;
                    else return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// Elérhető-e az Önellenőrz gomb?
        /// </summary>
        public bool OnellElerheto
        {
            get
            {
                // True only when the view exists, the collection is not empty, and a record is
                // selected.
                if (m_SzfejsView != null)
                {
                    if (m_Szfejs.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        if (m_SzfejsView.CurrentItem == null)
                        {
                            return false;
                        }
                        else return true;
                    }
                }
                else return false;
            }
        }

        /// <summary>
        /// Reflects the VanElozmeny flag of the selected record, or false when there is no
        /// selection.
        /// </summary>
        public bool VanElozmeny 
        {
            get
            {
                if (m_SzfejsView != null)
                {
                    if (m_SzfejsView.CurrentItem != null)
                    {
                        return ((EditableSzfejRecord)m_SzfejsView.CurrentItem).VanElozmeny;
                    }
                    else return false;
                }
                else return false;
            }

            // The setter ignores the assigned value and only raises PropertyChanged, so any
            // assignment refreshes the bindings.
            set
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("VanElozmeny"));
                }

            }
        }

        /// <summary>
        /// A jelenlegi szfej változása esetén frissíteni kell a propertyket amikre a szfeknél van szükség!
        /// </summary>
        private void SzfejDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection change moves the view's current item, and these three properties are
            // computed from it.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("KeziElerheto"));
                PropertyChanged(this, new PropertyChangedEventArgs("VanElozmeny"));
                PropertyChanged(this, new PropertyChangedEventArgs("OnellElerheto"));
            }
        }

        /// <summary>
        /// Ha le van nyomva az Alt, akkor a megfelelő gomb megnyomása, ha van rá lehetőség
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Alt exactly, so combinations such as Alt+Ctrl are ignored.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held, WPF reports the letter in SystemKey, because Key is then
                // Key.System.
                switch (e.SystemKey)
                {
                    case Key.J:
                        // Raising ClickEvent runs the same handler as a mouse click, and the
                        // IsEnabled check keeps a disabled button from acting.
                        if (UjSzfejButton.IsEnabled) UjSzfejButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjSzfejButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                    case Key.M:
                        if (KivalasztButton.IsEnabled) KivalasztButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, KivalasztButton));
                        break;
                    case Key.N:
                        if (KorrekcioButton.IsEnabled) KorrekcioButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, KorrekcioButton));
                        break;
                    // K and L are caught here but trigger nothing.
                    case Key.K:
                        break;
                    case Key.L:
                        break;
                }
            }
        }

        /// <summary>
        /// Létrehozza a számfejtés-előzmény ablakot
        /// </summary>
        private void ElozmenyekButton_Click(object sender, RoutedEventArgs e)
        {
            if (SzfejRecords.CurrentItem != null)
            {
                EditableSzfejRecord szfej = (EditableSzfejRecord)SzfejRecords.CurrentItem;
                // The history chooser opens for the employment id and date of the selected record.
                SzamfejtElozmenyValaszt eval = new SzamfejtElozmenyValaszt(dbclient, szfej.DolgAlkId, szfej.FejDatum);
                // The chosen version is handled in eval_Closed after the modal chooser closes.
                eval.Closed += new EventHandler(eval_Closed);
                eval.WindowTitle = "Számfejtés előzmény kiválasztása";
                eval.ShowDialog();
            }
        }

        /// <summary>
        /// On confirmation, opens the chosen earlier version, identified by employment id, date and
        /// version, in the SzamfejtElozmenyMegnez window.
        /// </summary>
        private void eval_Closed(object sender, EventArgs e)
        {
            SzamfejtElozmenyValaszt eval = sender as SzamfejtElozmenyValaszt;
            if (eval != null)
            {
                // Detaching the handler stops the chooser's event from keeping a reference to this
                // control.
                eval.Closed -= new EventHandler(eval_Closed);
                if (eval.DialogResult != null && eval.DialogResult.Value)
                {
                    SzamfejtElozmenyMegnez m = new SzamfejtElozmenyMegnez(dbclient,eval.SzfejElozoRecord.DolgAlkId,eval.SzfejElozoRecord.FejDatum,eval.SzfejElozoRecord.Verzio);
                    m.WindowTitle = "Számfejtés előzmény megtekintése";
                    m.ShowDialog();
                }
            }
        }

    }
}
