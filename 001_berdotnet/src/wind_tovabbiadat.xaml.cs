/*
 * A WPF user control lists the records returned by `GetAllBPValt` for one group, year and two
 * optional keys, and a second class wraps an `EvdeVioParam` record for editing its formulas. The
 * control wraps each loaded record in an `EditableTovabbiAdatRecord` and keeps the wrappers in one
 * `ObservableCollection`, which the grid sees through its default collection view. `InEditMode` is
 * pushed down to every record, and the view's currency events move the `ErtekIsFocused` flag from
 * row to row, except while the search box has focus (`m_Keres`). Storing serializes all records to
 * one XML string and writes it into the owner entity chosen by `m_vCsoport`, while cancelling or
 * refreshing reloads from the provider and tries to keep the current record.
 * `EditableEvdeVioParamRecord` exposes formulas held in a deserialized parameter object, snapshots
 * and restores them through `IEditableObject`, and reports syntax errors through `IDataErrorInfo`
 * only while in edit mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_tovabbiadat.xaml
    /// </summary>
    public partial class wind_tovabbiadat : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// A TovabbiAdatRows rekordjainak, mint EditableTovabbiAdatRecord
        /// objektumokból álló gyűjteménye.
        /// </summary>
        private ObservableCollection<EditableTovabbiAdatRecord> m_TovabbiAdats;
        /// <summary>
        /// A CollectionView objektum a TovabbiAdatRows rekordjaihoz
        /// </summary>
        private ICollectionView m_TovabbiAdatsView = null;

        /// <summary>
        /// Szerkesztési mód
        /// </summary>
        private bool m_InEditMode;

        /// <summary>
        /// Évet tároló változó
        /// </summary>
        private int m_Ev;

        /// <summary>
        /// Dolgozó kódot tároló változó
        /// </summary>
        private int? m_DolgKod;

        /// <summary>
        /// Dolgozó Albkódot tároló változó
        /// </summary>
        private int? m_DolgAlkId;

        /// <summary>
        /// Csoportot tároló változó
        /// </summary>
        private short m_vCsoport;
        /// <summary>
        /// Sorok számát tartalmazó változó, mely a TovabbiAdatDatagrid-ben látható sorok számát tartalmazza.
        /// </summary>
        private double m_SorokSzamaGridben = 0;

        /// <summary>
        /// Keres tulajdonság
        /// A keresésre való belépést ellenőrzi (a focus a keres mezőben van?, vagy nem)
        /// </summary>
        private bool m_Keres = false;

        /// <summary>
        /// Keresett tulajdonságot tároló változó
        /// </summary>
        private string m_Keresett = string.Empty;

        /// <summary>
        /// Adatbázis műveleteket végző objektum
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// Stores the selection keys and loads the records at once, but subscribes to the currency
        /// events only in the `Loaded` handler, so the initial move to the first record triggers no
        /// focus handling.
        /// </summary>
        public wind_tovabbiadat(berdataprovider DBClient, int ev, short vcsoport, int? dolgkod, int? dolgalkid)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this control's own public properties, which is
            // why the properties below raise `PropertyChanged` themselves.
            DataContext = this;
            dbclient = DBClient;
            m_TovabbiAdats = new ObservableCollection<EditableTovabbiAdatRecord>();
            m_Ev = ev;
            m_DolgKod = dolgkod;
            m_DolgAlkId = dolgalkid;
            m_vCsoport = vcsoport;

            // Must be set before `LoadDataToGrid`, because each newly created record copies
            // `m_InEditMode` into its own `InEditMode`.
            m_InEditMode = false;
            // Passing null takes the branch that moves currency to the first record, without
            // focusing a value editor or scrolling the grid.
            LoadDataToGrid(null);

            Loaded += wind_tovabbiadat_Loaded;
        }
        /// <summary>
        /// Loaded esemény
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wind_tovabbiadat_Loaded(object sender, RoutedEventArgs e)
        {
            // `Loaded` can fire again when the control is re-added to a visual tree, so
            // unsubscribing here keeps the currency handlers from being attached more than once.
            Loaded -= wind_tovabbiadat_Loaded;
            // `LoadDataToGrid` refills the same `m_TovabbiAdats` instance, and `GetDefaultView`
            // returns the same view for the same source object, so these handlers stay attached
            // after every reload.
            TovabbiAdatRecords.CurrentChanging += TovabbiAdatRecords_CurrentChanging;
            TovabbiAdatRecords.CurrentChanged += TovabbiAdatRecords_CurrentChanged;

            // The `ScrollViewer` is searched for in the grid's visual tree, which exists by the
            // time `Loaded` fires but not yet in the constructor.
            SetSorokSzama();
        }

        /// <summary>
        /// CurrentChanged esemény
        /// Azon továbbiadat rekord Ertek UC-jának a Focusolása,
        /// amire a felhasználó klikkelt.
        /// </summary>
        /// <param name="sender">az eseményt kiváltó objektum</param> 
        /// <param name="e">argumentumok</param>
        private void TovabbiAdatRecords_CurrentChanged(object sender, EventArgs e)
        {
            // Currency can be before the first or after the last record (for example after Up on
            // the first row), in which case there is no current item and nothing is focused.
            if (TovabbiAdatRecords.CurrentItem != null)
            {
                EditableTovabbiAdatRecord record =
                    (EditableTovabbiAdatRecord)TovabbiAdatRecords.CurrentItem;

                // While the search box has focus, typing moves the current record; skipping this
                // step keeps keyboard focus in the search box instead of moving it to the row's
                // value editor.
                if (m_InEditMode && !m_Keres)
                {
                    record.ErtekIsFocused = true;
                    // `Refresh` makes the grid regenerate its rows, so the row of the new current
                    // record is rebuilt with the flag set.
                    TovabbiAdatRecords.Refresh();
                }
            }
        }

        /// <summary>
        /// CurrentChanging esemény
        /// Az egyes rekordokhoz tartozó Ertek UC-k Focusolásának beállítása,
        /// egyenlőre false-ra.
        /// </summary>
        /// <param name="sender">az eseményt kiváltó objektum</param> 
        /// <param name="e">argumentumok</param>
        private void TovabbiAdatRecords_CurrentChanging(object sender, System.ComponentModel.CurrentChangingEventArgs e)
        {
            // Runs just before currency moves and clears the flag on the record being left;
            // `CurrentChanged` then sets it on the new record, so the flag follows the current
            // row.
            if (TovabbiAdatRecords.CurrentItem != null)
            {
                EditableTovabbiAdatRecord record =
                    (EditableTovabbiAdatRecord)TovabbiAdatRecords.CurrentItem;

                record.ErtekIsFocused = false;
            }
        }

        /// <summary>
        /// Property a továbbiadat kollekcióhoz
        /// </summary>
        public ICollectionView TovabbiAdatRecords
        {
            get
            {
                return m_TovabbiAdatsView;
            }
            set
            {
                // Each reload assigns this property, so the notifications below also refresh
                // anything bound to `VanTovabbiAdat`.
                m_TovabbiAdatsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TovabbiAdatRecords"));
                    // `VanTovabbiAdat` has no setter of its own; its value depends on the
                    // collection's count, which only changes during a reload, so it is announced
                    // here.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanTovabbiAdat"));
                }
            }
        }

        /// <summary>
        /// Van még létéző rekord
        /// </summary>
        public bool VanTovabbiAdat
        {
            get
            {
                // Counts the underlying collection, so it is false right after a reload that
                // returned no records.
                return m_TovabbiAdats.Count > 0;
            }
        }

        /// <summary>
        /// Szerkesztési mód (Property)
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                // Returning early on an unchanged value avoids re-walking the records and
                // re-raising the notification.
                if (m_InEditMode == value)
                    return;
                m_InEditMode = value;
                // Every record in the view gets the same mode, so record-level editing is switched
                // on or off together with the control.
                foreach (EditableTovabbiAdatRecord item in TovabbiAdatRecords)
                {
                    item.InEditMode = value;
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("InEditMode"));
                }
            }
        }

        /// <summary>
        /// A kiválasztott év alapján lekéri a további adat rekordokat a 'berdataprovider' objektum segítségével,
        /// feltölti velük a további adatok collection-t
        /// </summary>
        /// <param name="aktrec">az aktuális rekord objektum</param>
        private void LoadDataToGrid(EditableTovabbiAdatRecord aktrec)
        {
            // The existing collection is emptied and refilled instead of replaced, which keeps the
            // same default view and its currency handlers.
            m_TovabbiAdats.Clear();

            // The group is widened to `int`; the year and the two nullable keys are passed through
            // unchanged.
            List<TovabbiAdat> rekordok = dbclient.GetAllBPValt((int)m_vCsoport, m_Ev, m_DolgKod, m_DolgAlkId);
            foreach (TovabbiAdat rekord in rekordok)
            {
                EditableTovabbiAdatRecord record = new EditableTovabbiAdatRecord(dbclient, rekord);
                record.InEditMode = m_InEditMode;
                m_TovabbiAdats.Add(record);
            }
            // Assigning the property raises `PropertyChanged` even though the view object is the
            // same one as before.
            TovabbiAdatRecords = CollectionViewSource.GetDefaultView(m_TovabbiAdats);
            TovabbiAdatRecords.Refresh();
            // With no previous record the first record becomes current, or none if the list is
            // empty.
            if (aktrec == null) TovabbiAdatRecords.MoveCurrentToFirst();
            else
            { // keressük, hogy a korábban aktuális rekordot megtaláljuk-e
                bool megvan = false;
                foreach (EditableTovabbiAdatRecord rec in TovabbiAdatRecords)
                {
                    // Matching is by `ValtNev`, because the reloaded wrappers are new objects. For
                    // example, if the previous current record's `ValtNev` now belongs to the third
                    // record, the third record becomes current. With duplicate names the first
                    // match wins.
                    if (rec.ValtNev == aktrec.ValtNev)
                    {
                        TovabbiAdatRecords.MoveCurrentTo(rec);
                        megvan = true;
                        break;
                    }
                }
                // If the previous record no longer exists, currency falls back to the first
                // record.
                if (!megvan) TovabbiAdatRecords.MoveCurrentToFirst();
                
                // az aktuális rekord Ertek UC-jának fókuszálása szerkesztési módban
                if (m_InEditMode && !m_Keres)
                {
                    // Reached only on reload with a previous record, such as Cancel or Refresh,
                    // and not from the constructor.
                    if (TovabbiAdatRecords.CurrentItem != null)
                    {
                        ((EditableTovabbiAdatRecord)TovabbiAdatRecords.CurrentItem).ErtekIsFocused = true;
                        TovabbiAdatRecords.Refresh();
                    }
                }
                
                // a jelenlegi rekordot mutassa
                if (TovabbiAdatRecords.CurrentItem != null) TovabbiAdatListDataGrid.ScrollIntoView(TovabbiAdatRecords.CurrentItem);
            }

        }

        /// <summary>
        /// A Módosítás gomb Click eseménye
        /// Szerkesztési mód bekapcsolása
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonModosit_Click(object sender, RoutedEventArgs e)
        {
            // Switching the mode first makes every record editable, then the current record's
            // value editor is marked for focus.
            InEditMode = true;
            if (TovabbiAdatRecords.CurrentItem != null)
                ((EditableTovabbiAdatRecord)TovabbiAdatRecords.CurrentItem).ErtekIsFocused = true;
        }

        /// <summary>
        /// A Tárolás gomb Click eseménye
        /// Kiteríti XMLBe a rekordokat, és eltárolja a táblába.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Collects the underlying `TovabbiAdat` objects in view order, because all of them are
            // stored together as one XML string.
            List<TovabbiAdat> rekordok = new List<TovabbiAdat>();
            foreach (EditableTovabbiAdatRecord rec in TovabbiAdatRecords)
            {
                rekordok.Add(rec.Record);
            }

            string xmlstring = dbclient.TovabbiAdatXmlbe(rekordok);
            string errmsg = string.Empty;
            // The result stays true unless one of the store calls below returns false, and then
            // `errmsg` carries the message shown to the user.
            bool sikerult = true;
            switch (m_vCsoport)
            {
                // Groups 0 to 3 select the owner entity whose "tovabbi" field receives the XML:
                // employee, employee sub-record, company data or general data.
                case 0:
                    // For this group `m_DolgKod` must have a value, because casting a null `int?`
                    // to `int` throws `InvalidOperationException`.
                    Dolgozo dol = dbclient.GetDolgozo((int)m_DolgKod);
                    if (dol != null)
                    {
                        dol.dolg_tovabbi = xmlstring;
                        sikerult = dbclient.DolgozoMuv(dol, 1, ref errmsg);
                    }
                    break;
                case 1:
                    // Likewise `m_DolgAlkId` must have a value here, or the cast throws.
                    Dolgalk dolgalk = dbclient.GetDolgAlk((int)m_DolgAlkId);
                    if (dolgalk != null)
                    {
                        dolgalk.dolg_alk_tovabbi = xmlstring;
                        sikerult = dbclient.DolgAlkMuv(dolgalk, 1, ref errmsg);
                    }
                    break;
                case 2:
                    Bceg ceg = dbclient.GetBcegAdat();
                    if (ceg != null)
                    {
                        ceg.ceg_tovabbi = xmlstring;
                        sikerult = dbclient.BcegMuv(ceg, 1, ref errmsg);
                    }
                    break;
                case 3:
                    Altalano alt = dbclient.GetAltalanosAdat();
                    if (alt != null)
                    {
                        alt.alt_tovabbi = xmlstring;
                        sikerult = dbclient.AltalanosMuv(alt, 1, ref errmsg); 
                    }
                    break;
            }
            // Edit mode is left whether or not storing succeeded, and the in-memory records keep
            // the edited values because no reload happens.
            InEditMode = false;

            if (sikerult)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errmsg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// A Mégsem gomb Click eseménye
        /// Kilépés a szerkesztési módból
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // The current record is captured before the reload so that `LoadDataToGrid` can make
            // the same record current again by name.
            EditableTovabbiAdatRecord aktrec = (EditableTovabbiAdatRecord)TovabbiAdatRecords.CurrentItem;
            // Runs while `m_InEditMode` is still true, so the reloaded records start in edit mode
            // and the restored record may be focused before the next line switches everything off.
            // Reloading from the provider discards the unsaved edits.
            LoadDataToGrid(aktrec);
            InEditMode = false;
        }

        /// <summary>
        /// A Frissítés gomb Click eseménye
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            // Reads the same view through its field; unlike Cancel, edit mode is left as it is, so
            // reloaded records stay editable if it was on.
            EditableTovabbiAdatRecord aktrec = (EditableTovabbiAdatRecord)m_TovabbiAdatsView.CurrentItem;
            LoadDataToGrid(aktrec);
        }

        /// <summary>
        /// Kurzorral történő navigálás a felviteli űrlapon belül
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void My_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keys are only intercepted in edit mode; each handled key sets `e.Handled`, so the
            // grid's own navigation does not move a second time.
            if (m_InEditMode)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        // From the first record, one Up moves currency to before-first, leaving no
                        // current item; this check stops it from moving further back.
                        if (!TovabbiAdatRecords.IsCurrentBeforeFirst)
                        {
                            TovabbiAdatRecords.MoveCurrentToPrevious();
                            if (TovabbiAdatListDataGrid.SelectedItem != null) TovabbiAdatListDataGrid.ScrollIntoView(TovabbiAdatListDataGrid.SelectedItem);
                        }
                        e.Handled = true;
                        break;
                    // Enter is treated as Down, so confirming a value moves on to the next record.
                    case Key.Enter:
                    case Key.Down:
                        if (!TovabbiAdatRecords.IsCurrentAfterLast)
                        {
                            TovabbiAdatRecords.MoveCurrentToNext();
                            if (TovabbiAdatListDataGrid.SelectedItem != null) TovabbiAdatListDataGrid.ScrollIntoView(TovabbiAdatListDataGrid.SelectedItem);
                        }
                        e.Handled = true;
                        break;
                    case Key.Home:
                        TovabbiAdatRecords.MoveCurrentToFirst();
                        if (TovabbiAdatListDataGrid.SelectedItem != null) TovabbiAdatListDataGrid.ScrollIntoView(TovabbiAdatListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.End:
                        TovabbiAdatRecords.MoveCurrentToLast();
                        if (TovabbiAdatListDataGrid.SelectedItem != null) TovabbiAdatListDataGrid.ScrollIntoView(TovabbiAdatListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.Tab:
                        // Only the left Shift key is checked for reverse Tab movement.
                        if (Keyboard.IsKeyDown(Key.LeftShift))
                        {
                            if (!TovabbiAdatRecords.IsCurrentBeforeFirst)
                            {
                                TovabbiAdatRecords.MoveCurrentToPrevious();
                                if (TovabbiAdatListDataGrid.SelectedItem != null) TovabbiAdatListDataGrid.ScrollIntoView(TovabbiAdatListDataGrid.SelectedItem);
                            }
                        }
                        else
                        {
                            if (!TovabbiAdatRecords.IsCurrentAfterLast)
                            {
                                TovabbiAdatRecords.MoveCurrentToNext();
                                if (TovabbiAdatListDataGrid.SelectedItem != null) TovabbiAdatListDataGrid.ScrollIntoView(TovabbiAdatListDataGrid.SelectedItem);
                            }
                        }
                        e.Handled = true;
                        break;
                    case Key.PageUp:
                        // `m_SorokSzamaGridben` holds the viewport height. For example, position
                        // 25 with height 10 gives 15, and position 4 gives max(0, -6) = 0.
                        // `Convert.ToInt32` rounds a fractional result to the nearest even number,
                        // so 15.5 becomes 16.
                        int j = Math.Max(0, Convert.ToInt32(TovabbiAdatRecords.CurrentPosition - m_SorokSzamaGridben));
                        TovabbiAdatRecords.MoveCurrentToPosition(j);
                        if (TovabbiAdatListDataGrid.SelectedItem != null) TovabbiAdatListDataGrid.ScrollIntoView(TovabbiAdatListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    case Key.PageDown:
                        // For example, with 30 records, position 25 and height 10, the result is
                        // min(29, 35) = 29. On an empty list `k` is -1, which
                        // `MoveCurrentToPosition` accepts as before-first.
                        int k = Math.Min(m_TovabbiAdats.Count() - 1, Convert.ToInt32(TovabbiAdatRecords.CurrentPosition + m_SorokSzamaGridben));
                        TovabbiAdatRecords.MoveCurrentToPosition(k);
                        if (TovabbiAdatListDataGrid.SelectedItem != null) TovabbiAdatListDataGrid.ScrollIntoView(TovabbiAdatListDataGrid.SelectedItem);
                        e.Handled = true;
                        break;
                    // Left and Right are not handled, so they reach the focused editor.
                    case Key.Left:
                        break;
                    case Key.Right:
                        break;
                }
            }
        }

        /// <summary>
        /// Sorok számát állítja be attól függően hogy mekkora a megjelenített datagrid-je.
        /// </summary>
        private void SetSorokSzama()
        {
            // Takes the first `ScrollViewer` found under the grid; if none is found, the previous
            // value stays. The initial value is 0, which leaves PageUp and PageDown on the current
            // position.
            ScrollViewer scrollViewer = VisualTreeHelpers.FindChild<ScrollViewer>(TovabbiAdatListDataGrid);
            if (scrollViewer != null)
            {
                m_SorokSzamaGridben = scrollViewer.ViewportHeight;
            }
        }

        /// <summary>
        /// A datagrid size eseménye. 
        /// Frissíti a Sorok számát változót a SetSorokSzama metódus meghívásával a ScrollViewer ViewportHeight-jából.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TovabbiAdatListDataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Recomputing on every resize keeps the page step equal to the visible height.
            SetSorokSzama();
        }

        /// <summary>
        /// Akkor lép keresésbe, amikor a focus a textboxban van (móédosít, mentés, mégse)
        /// Keres(true) -> ilyenkor ha van keresett szöveg, írjon rá
        /// Nem keres(false)-> ilyenkor azt a sort jelölje ki, amire a felhasználó klikkelt
        /// </summary>
        /// <param name="sender">az eseményt kiváltó objektum</param>
        /// <param name="e">esemény argumentumok</param> 
        private void KeresTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // This flag is read by the `CurrentChanged` handler and by `LoadDataToGrid` to stop
            // focus from jumping to a value editor while the user types a search.
            m_Keres = true;
        }

        /// <summary>
        /// Mikor a focus a keresőmezőn kívül kerül akkor lép ki keresésből.
        /// </summary>
        /// <param name="sender">az eseményt kiváltó objektum</param>
        /// <param name="e">esemény argumentumok</param>
        private void KeresTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            m_Keres = false;
        }

        /// <summary>
        /// Keresés a beírt karakterek alapján
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty text leaves the current record unchanged.
            string keres = (sender as TextBox).Text;
            if (keres != "")
            {
                foreach (EditableTovabbiAdatRecord item in TovabbiAdatRecords)
                {
                    // Case-insensitive prefix match on `ValtMegnev`, with the first match in view
                    // order winning. For example, "ab" matches "Abc", because `Substring(0, 2)`
                    // gives "Ab" and both sides become "AB". "abcd" does not match "Abc", because
                    // the whole name "ABC" is compared with "ABCD". If nothing matches, currency
                    // stays where it was.
                    if (item.ValtMegnev.Substring(0, Math.Min(keres.Length, item.ValtMegnev.Length)).ToUpper() == keres.ToUpper())
                    {
                        TovabbiAdatRecords.MoveCurrentTo(item);
                        // Scrolls to the grid's selected item after the currency move.
                        TovabbiAdatListDataGrid.ScrollIntoView(TovabbiAdatListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Keresett változó (Property)
        /// </summary>
        public string Keresett
        {
            get
            {
                return m_Keresett;
            }
            set
            {
                // Always notifies, even when the value is unchanged.
                m_Keresett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }


        /// <summary>
        /// Keresés textboxban a törzsadatok keresése mezőre bekerülő szöveg
        /// </summary>
        public string KeresSzoveg
        {
            // A fixed text with no setter, so it raises no change notification.
            get { return "Keresés a további adat megnevezésére"; }
        }

        /// <summary>
        /// UserControl szintű gyorsbillentyűk
        /// </summary>
        /// <param name="sender">az eseményt kiváltó objektum</param>
        /// <param name="e">esemény argumentumok</param>
        private void UserControl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // With Alt held, WPF reports the letter in `SystemKey` rather than `Key`, which is why
            // the switch reads `SystemKey`. The exact comparison means Alt combined with another
            // modifier is ignored.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case System.Windows.Input.Key.T:
                        // Raising `ClickEvent` directly would run the handler even on a disabled
                        // button, so the enabled state is checked first.
                        if (TarolButton.IsEnabled)
                        {
                            if (TarolButton.IsEnabled) TarolButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, TarolButton));
                        }
                        break;
                    case System.Windows.Input.Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            // Alt+S runs Cancel, but only while that button is enabled.
                            MegsemButton.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, MegsemButton));
                        }
                        break;
                    case System.Windows.Input.Key.M:
                        // Alt+M runs Modify under the same enabled check. The key event is not
                        // marked handled in any of the three cases.
                        if (ButtonModosit.IsEnabled) ButtonModosit.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, ButtonModosit));
                        break;
                }
            }
        }

        /// <summary>
        /// PropertyChanged esemény
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }// class wind_tovabbiadat

    /// <summary>
    /// Az EvdeVioParam tábla Record osztálya (ún. EditableRecord).
    /// Ez bővíti az EvdeVioParam osztályt a ModelBase ős leszármaztatásával
    /// illetve az IEditableObject, IDataErrorInfo interface-ek implementálásával.
    /// Így lesz az EvdeVioParam adatbeviteli módra alkalmas.
    /// </summary>
    public class EditableEvdeVioParamRecord : ModelBase, IEditableObject, IDataErrorInfo
    {

        /// <summary>
        /// Egy rekord, mely az EvdeVioParam rekordot tárolja
        /// </summary>
        private EvdeVioParam m_Record;

        /// <summary>
        /// A szerkesztési módba való belépés előtti állapot.
        /// </summary>
        private EvdeVioParam m_Cache;

        /// <summary>
        /// Az EvdeVioParameter objektum a Record->parameter(xml) deszerializálása
        /// </summary>
        private EvdeVioParameter m_EvdeVioPar;

        /// <summary>
        /// Az m_EvdeVioPar a Begin Edit előtti állapota
        /// </summary>
        private EvdeVioParameter m_EvdeVioParCache;

        /// <summary>
        /// Adatbázis műveleteket végző objektum
        /// </summary>
        private berdataprovider dbclient = null;

        /// <summary>
        /// Az objektum szerkesztési moódban van? (true/false)
        /// </summary>
        private bool m_InEditMode = false;

        /// <summary>
        /// A képletek szintaktikai ellenőrzését végző objektum.
        /// </summary>
        private KifejezesKiertekeloLib.KifejezesKiertekelo m_KifKiert = null;

        /// <summary>
        /// Creates a new empty record whose year comes from `prgvar.Aktidoszak_id` and whose
        /// `tipus` is 1, with a fresh parameter object for the formulas.
        /// </summary>
        public EditableEvdeVioParamRecord(berdataprovider DBClient, KifejezesKiertekeloLib.KifejezesKiertekelo kifkiert)
        {
            dbclient = DBClient;
            m_Record = new EvdeVioParam();
            m_Record.ev = prgvar.Aktidoszak_id;
            m_Record.tipus = 1;
            m_EvdeVioPar = new EvdeVioParameter();
            m_KifKiert = kifkiert;
        }

        public EditableEvdeVioParamRecord(berdataprovider DBClient, EvdeVioParam adatszpar, KifejezesKiertekeloLib.KifejezesKiertekelo kifiert)
        {
            dbclient = DBClient;
            // The passed record is kept by reference, not copied.
            m_Record = adatszpar;
            // The formulas are deserialized from the record's parameter XML into m_EvdeVioPar.
            // The V.._Keplet properties read and write that object, not the raw XML.
            m_EvdeVioPar = dbclient.EvdeVioParameterXmlbol(m_Record.parameter);
            m_KifKiert = kifiert;
        }


        /// <summary>
        /// Szerkesztési mód property
        /// </summary>
        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                // Unlike the control's setter this always notifies; the validation below reads
                // this property, so it decides whether any check runs at all.
                m_InEditMode = value;
                FirePropertyChanged("InEditMode");
            }
        }

        /// <summary>
        /// Az EvdeVioParam rekord.
        /// </summary>
        public EvdeVioParam Record
        {
            get
            {
                return m_Record;
            }
        }

        /// <summary>
        /// Az EvdeVioPar 
        /// </summary>
        public EvdeVioParameter EvdeVioPar
        {
            get
            {
                return m_EvdeVioPar;
            }
        }

        /// <summary>
        /// Like each formula property below, this reads and writes the deserialized parameter
        /// object; `m_Record.parameter` is not updated by any of them. An equal value returns
        /// without notifying.
        /// </summary>
        public string V18_Keplet
        {
            get { return m_EvdeVioPar.v18_Keplet; }
            set
            {
                if (m_EvdeVioPar.v18_Keplet == value) return;
                m_EvdeVioPar.v18_Keplet = value;
                FirePropertyChanged("V18_Keplet");
            }
        }

        public string V19_Keplet
        {
            get { return m_EvdeVioPar.v19_Keplet; }
            set
            {
                if (m_EvdeVioPar.v19_Keplet == value) return;
                m_EvdeVioPar.v19_Keplet = value;
                FirePropertyChanged("V19_Keplet");
            }
        }

        public string V20_Keplet
        {
            get { return m_EvdeVioPar.v20_Keplet; }
            set
            {
                if (m_EvdeVioPar.v20_Keplet == value) return;
                m_EvdeVioPar.v20_Keplet = value;
                FirePropertyChanged("V20_Keplet");
            }
        }

        public string V21_Keplet
        {
            get { return m_EvdeVioPar.v21_Keplet; }
            set
            {
                if (m_EvdeVioPar.v21_Keplet == value) return;
                m_EvdeVioPar.v21_Keplet = value;
                FirePropertyChanged("V21_Keplet");
            }
        }

        public string V22_Keplet
        {
            get { return m_EvdeVioPar.v22_Keplet; }
            set
            {
                if (m_EvdeVioPar.v22_Keplet == value) return;
                m_EvdeVioPar.v22_Keplet = value;
                FirePropertyChanged("V22_Keplet");
            }
        }

        public string V23_Keplet
        {
            get { return m_EvdeVioPar.v23_Keplet; }
            set
            {
                if (m_EvdeVioPar.v23_Keplet == value) return;
                m_EvdeVioPar.v23_Keplet = value;
                FirePropertyChanged("V23_Keplet");
            }
        }

        public string V24_Keplet
        {
            get { return m_EvdeVioPar.v24_Keplet; }
            set
            {
                if (m_EvdeVioPar.v24_Keplet == value) return;
                m_EvdeVioPar.v24_Keplet = value;
                FirePropertyChanged("V24_Keplet");
            }
        }

        public string V25_Keplet
        {
            get { return m_EvdeVioPar.v25_Keplet; }
            set
            {
                if (m_EvdeVioPar.v25_Keplet == value) return;
                m_EvdeVioPar.v25_Keplet = value;
                FirePropertyChanged("V25_Keplet");
            }
        }

        /// <summary>
        /// Same pattern as the V18–V26 properties; these eleven formula names are the ones
        /// snapshotted, restored and validated below.
        /// </summary>
        public string V09_Keplet
        {
            get { return m_EvdeVioPar.v09_Keplet; }
            set
            {
                if (m_EvdeVioPar.v09_Keplet == value) return;
                m_EvdeVioPar.v09_Keplet = value;
                FirePropertyChanged("V09_Keplet");
            }
        }

        public string V11_Keplet
        {
            get { return m_EvdeVioPar.v11_Keplet; }
            set
            {
                if (m_EvdeVioPar.v11_Keplet == value) return;
                m_EvdeVioPar.v11_Keplet = value;
                FirePropertyChanged("V11_Keplet");
            }
        }

        public string V26_Keplet
        {
            get { return m_EvdeVioPar.v26_Keplet; }
            set
            {
                if (m_EvdeVioPar.v26_Keplet == value) return;
                m_EvdeVioPar.v26_Keplet = value;
                FirePropertyChanged("V26_Keplet");
            }
        }



        /// <summary>
        /// Szerkesztési módba lépés metódusa
        /// - kimenti a jelenlegi Record tartalmát
        /// - lemásolja a cache-be az EvdeVioParameter képleteit
        /// </summary>
        public override void BeginEdit()
        {
            // The field is set directly, so no `InEditMode` notification is raised, but from now
            // on the validation accepts checks.
            m_InEditMode = true;
            // New objects are built field by field. Later edits to m_Record and m_EvdeVioPar
            // then cannot alter the saved state, and since strings are immutable, copying the
            // references is enough.
            m_Cache = new EvdeVioParam()
            {
                ev = m_Record.ev,
                tipus = m_Record.tipus,
                parameter = m_Record.parameter
            };
            // The snapshot covers exactly the eleven formula fields that `CancelEdit` announces.
            m_EvdeVioParCache = new EvdeVioParameter()
            {
                v09_Keplet = m_EvdeVioPar.v09_Keplet,
                v11_Keplet = m_EvdeVioPar.v11_Keplet,
                v18_Keplet = m_EvdeVioPar.v18_Keplet,
                v19_Keplet = m_EvdeVioPar.v19_Keplet,
                v20_Keplet = m_EvdeVioPar.v20_Keplet,
                v21_Keplet = m_EvdeVioPar.v21_Keplet,
                v22_Keplet = m_EvdeVioPar.v22_Keplet,
                v23_Keplet = m_EvdeVioPar.v23_Keplet,
                v24_Keplet = m_EvdeVioPar.v24_Keplet,
                v25_Keplet = m_EvdeVioPar.v25_Keplet,
                v26_Keplet = m_EvdeVioPar.v26_Keplet
            };
        }

        /// <summary>
        /// Szerkesztési mód elhagyása,
        /// a cache-ben tárolt rekord visszaállítása.
        /// </summary>
        public override void CancelEdit()
        {
            // The snapshot objects themselves become the live state, so after a cancel `Record`
            // returns a different instance than before. `BeginEdit` must have run first, otherwise
            // both fields become null.
            m_Record = m_Cache;
            m_EvdeVioPar = m_EvdeVioParCache;
            m_EvdeVioParCache = null;
            m_Cache = null;
            // Each formula is announced so that bound editors show the restored values; `Record`
            // and `EvdeVioPar` are not announced.
            FirePropertyChanged("V09_Keplet");
            FirePropertyChanged("V11_Keplet");
            FirePropertyChanged("V18_Keplet");
            FirePropertyChanged("V19_Keplet");
            FirePropertyChanged("V20_Keplet");
            FirePropertyChanged("V21_Keplet");
            FirePropertyChanged("V22_Keplet");
            FirePropertyChanged("V23_Keplet");
            FirePropertyChanged("V24_Keplet");
            FirePropertyChanged("V25_Keplet");
            FirePropertyChanged("V26_Keplet");
            // Cleared last and without notification, so validation is still active while the
            // notifications above are handled.
            m_InEditMode = false;
        }

        /// <summary>
        /// Szerkesztési mód elfogadása,
        /// a cache ürítése
        /// </summary>
        public override void EndEdit()
        {
            // Keeps the edited formulas and only drops the snapshot; nothing is written back into
            // `m_Record.parameter` here.
            m_Cache = null;
            m_EvdeVioParCache = null;
            m_InEditMode = false;
        }

        /// <summary>
        /// The `IDataErrorInfo` per-property lookup; null means the property has no error.
        /// </summary>
        public string this[string propertyName]
        {
            get { return IsValid(propertyName); }
        }

        /// <summary>
        /// Megnézi, hogy az adatok megfelelnek-e az elvárt adattípusnak, feltételnek stb.
        /// </summary>
        /// <returns>minden rendben van-e?</returns>
        public bool IsValid()
        {
            // The && chain stops at the first formula that reports an error, so later formulas are
            // not checked once one fails.
            return String.IsNullOrEmpty(IsValid("V09_Keplet")) &&
                String.IsNullOrEmpty(IsValid("V11_Keplet")) &&
                String.IsNullOrEmpty(IsValid("V18_Keplet")) &&
                String.IsNullOrEmpty(IsValid("V19_Keplet")) &&
                String.IsNullOrEmpty(IsValid("V20_Keplet")) &&
                String.IsNullOrEmpty(IsValid("V21_Keplet")) &&
                String.IsNullOrEmpty(IsValid("V22_Keplet")) &&
                String.IsNullOrEmpty(IsValid("V23_Keplet")) &&
                String.IsNullOrEmpty(IsValid("V24_Keplet")) &&
                String.IsNullOrEmpty(IsValid("V25_Keplet")) &&
                String.IsNullOrEmpty(IsValid("V26_Keplet"));
        }

        /// <summary>
        /// Az IsValid függvény kiegészítése.
        /// Az egyes mezők formai ellenőrzése, a hibaüzenetek
        /// visszaadása
        /// </summary>
        /// <param name="propertyName">tulajdonság neve</param>
        /// <returns>hibaüzenet</returns>
        private string IsValid(string propertyName)
        {
            // Returns null outside edit mode and for any property name not listed below.
            string error = null;
            if (InEditMode) // csak akkor ellenőriz, ha szerkesztési módban vagyunk!!!
            {
                switch (propertyName)
                {
                    case "V09_Keplet":
                        // A null, empty or whitespace-only formula is accepted without a syntax
                        // check.
                        if (!String.IsNullOrWhiteSpace(V09_Keplet))
                        {
                            // The shared evaluator's `Kifejezes` is overwritten on each check, so
                            // its `Hibauzenet` belongs to the formula checked last.
                            m_KifKiert.Kifejezes = V09_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "V11_Keplet":
                        if (!String.IsNullOrWhiteSpace(V11_Keplet))
                        {
                            m_KifKiert.Kifejezes = V11_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "V18_Keplet":
                        if (!String.IsNullOrWhiteSpace(V18_Keplet))
                        {
                            m_KifKiert.Kifejezes = V18_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "V19_Keplet":
                        if (!String.IsNullOrWhiteSpace(V19_Keplet))
                        {
                            m_KifKiert.Kifejezes = V19_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "V20_Keplet":
                        if (!String.IsNullOrWhiteSpace(V20_Keplet))
                        {
                            m_KifKiert.Kifejezes = V20_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "V21_Keplet":
                        if (!String.IsNullOrWhiteSpace(V21_Keplet))
                        {
                            m_KifKiert.Kifejezes = V21_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "V22_Keplet":
                        if (!String.IsNullOrWhiteSpace(V22_Keplet))
                        {
                            m_KifKiert.Kifejezes = V22_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "V23_Keplet":
                        if (!String.IsNullOrWhiteSpace(V23_Keplet))
                        {
                            m_KifKiert.Kifejezes = V23_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "V24_Keplet":
                        if (!String.IsNullOrWhiteSpace(V24_Keplet))
                        {
                            m_KifKiert.Kifejezes = V24_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "V25_Keplet":
                        if (!String.IsNullOrWhiteSpace(V25_Keplet))
                        {
                            m_KifKiert.Kifejezes = V25_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                    case "V26_Keplet":
                        if (!String.IsNullOrWhiteSpace(V26_Keplet))
                        {
                            m_KifKiert.Kifejezes = V26_Keplet;
                            if (!m_KifKiert.SzintaktikaEllenorzes())
                            {
                                error = "Hibás képlet:" + m_KifKiert.Hibauzenet;
                            }
                        }
                        break;
                }
            }
            return error;
        }
        /// <summary>
        /// The object-level error is always null; errors are reported only per property through the
        /// indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
    }
}
