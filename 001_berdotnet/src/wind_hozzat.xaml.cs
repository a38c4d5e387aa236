/*
 * Shows, edits and stores the records that dbclient returns for one Dolgkod in a grid, with the
 * selected record exposed through HozzatRecord for the form's bindings (DataContext is the control
 * itself). LoadDataToGrid refills the shared collection and reselects a record; the new, modify,
 * delete, refresh, save and cancel buttons all go through it or through HozzatRecord's edit cycle.
 * Four lookup controls sit in popups; focusing a field opens its popup, and choosing an entry
 * copies a value into the current record. A validation error counter gates saving. A separate
 * button recalculates two kinds of leave-day records for the same Dolgkod and asks the user before
 * writing each one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Data;

namespace berdotnet
{
    public partial class wind_hozzat : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Backing list for the grid; LoadDataToGrid clears and refills this same instance, and
        /// Dispose sets it to null.
        /// </summary>
        private ObservableCollection<EditableHozzatartozoRecord> m_Hozzats;
        /// <summary>
        /// Default view over m_Hozzats; its CurrentItem is the grid's current row that the buttons
        /// act on.
        /// </summary>
        private System.ComponentModel.ICollectionView m_HozzatsView = null;
        /// <summary>
        /// Key passed to every load, to each new record and to the leave recalculation; it is fixed
        /// when the constructor runs.
        /// </summary>
        private int m_Dolgkod = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Number of validation errors currently shown on the form; Tarolhat is true only while it
        /// is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// Each popup has a visibility flag plus the lookup control that is hosted inside it; the
        /// lookup controls are created in the constructor.
        /// </summary>
        private bool m_TitulusPopupVisible = false;
        private wind_titulus tituluswind = null;
        private bool m_AllampPopupVisible = false;
        private wind_allamp allampwind = null;
        private bool m_CimKozteruletJellegPopupVisible = false;
        private wind_kozterj cimkozterjwind = null;
        private bool m_IdeigCimKozteruletJellegPopupVisible = false;
        private wind_kozterj ideigcimkozterjwind = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Windows that host the four text boxes, found once on Loaded; they are kept so Dispose
        /// can detach the same handlers.
        /// </summary>
        private Window w;
        private Window wa;
        private Window wc;
        private Window wi;
        /// <summary>
        /// Loads the grid before the lookup controls exist, so the text-change handlers must
        /// tolerate null lookups. Each lookup is placed in its panel, and a double-click on its
        /// inner grid is routed to the matching method that copies the chosen value.
        /// </summary>
        public wind_hozzat(berdataprovider DBClient,int Dolgkod)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;
            m_Hozzats = new ObservableCollection<EditableHozzatartozoRecord>();
            m_Dolgkod = Dolgkod;
            LoadDataToGrid(Dolgkod,null);
            tituluswind = new wind_titulus(dbclient);
            allampwind = new wind_allamp(dbclient);
            cimkozterjwind = new wind_kozterj(dbclient);
            ideigcimkozterjwind = new wind_kozterj(dbclient);
            stTitulus.Children.Add(tituluswind);
            tituluswind.TitulusListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(TitulusListDataGrid_MouseDoubleClick);

            stAllamp.Children.Add(allampwind);
            allampwind.AllampListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(AllampListDataGrid_MouseDoubleClick);
            allampwind.Sorrend = 4;

            stCim.Children.Add(cimkozterjwind);
            cimkozterjwind.KozterjListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(KozterjListDataGrid_MouseDoubleClick);
            stIdeigCim.Children.Add(ideigcimkozterjwind);
            ideigcimkozterjwind.KozterjListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(IdeigKozterjListDataGrid_MouseDoubleClick);

            // Window handlers can only be attached once the control is in a visual tree, so they
            // wait for Loaded.
            this.Loaded += new RoutedEventHandler(wind_hozzat_Loaded);
            // Closes every popup when the application loses activation, so none stays floating
            // over other programs. The handler is attached to the Application, which outlives this
            // control; Dispose detaches it.
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        #region Gépelés közbeni popup viselkedése (Windows áthelyezés helyes megjelenítése)
        /// <summary>
        /// Runs only once, because it removes itself first; a second Loaded event, for example
        /// after re-hosting, would otherwise attach duplicate window handlers.
        /// </summary>
        void wind_hozzat_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(wind_hozzat_Loaded);
            // GetWindow returns null when the control is not hosted in a Window, and in that case
            // no handler is attached.
            w = Window.GetWindow(tbHozzatTitulus);
            if (w != null)
            {
                w.LocationChanged += new EventHandler(w_LocationChanged);
                w.SizeChanged += new SizeChangedEventHandler(w_SizeChanged);
            }

            wa = Window.GetWindow(tbAllamp);
            if (wa != null)
            {
                wa.LocationChanged += new EventHandler(wa_LocationChanged);
                wa.SizeChanged += new SizeChangedEventHandler(wa_SizeChanged);
            }
            wc = Window.GetWindow(tbCimKozteruletJelleg);
            if (wc != null)
            {
                wc.LocationChanged += new EventHandler(wc_LocationChanged);
                wc.SizeChanged += new SizeChangedEventHandler(wc_SizeChanged);
            }
            wi = Window.GetWindow(tbIdeigCimKozteruletJelleg);
            if (wi != null)
            {
                wi.LocationChanged += new EventHandler(wi_LocationChanged);
                wi.SizeChanged += new SizeChangedEventHandler(wi_SizeChanged);
            }
        }

        /// <summary>
        /// A Popup keeps its screen position when its owner window moves or resizes, so the offset
        /// is nudged and restored, which makes it recompute its placement; for example 0 becomes
        /// 0.01 and then 0, leaving no net change.
        /// </summary>
        void wi_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offset = popupIdeigCimKozteruletJelleg.HorizontalOffset;
            popupIdeigCimKozteruletJelleg.HorizontalOffset = offset + .01;

            popupIdeigCimKozteruletJelleg.HorizontalOffset = offset;
        }

        void wi_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupIdeigCimKozteruletJelleg.HorizontalOffset;
            popupIdeigCimKozteruletJelleg.HorizontalOffset = offset + .01;

            popupIdeigCimKozteruletJelleg.HorizontalOffset = offset;
        }


        void wc_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offset = popupCimKozteruletJelleg.HorizontalOffset;
            popupCimKozteruletJelleg.HorizontalOffset = offset + .01;

            popupCimKozteruletJelleg.HorizontalOffset = offset;
        }

        void wc_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupCimKozteruletJelleg.HorizontalOffset;
            popupCimKozteruletJelleg.HorizontalOffset = offset + .01;

            popupCimKozteruletJelleg.HorizontalOffset = offset;
        }


        void wa_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offset = popupAllamp.HorizontalOffset;
            popupAllamp.HorizontalOffset = offset + .01;

            popupAllamp.HorizontalOffset = offset;
        }

        void wa_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupAllamp.HorizontalOffset;
            popupAllamp.HorizontalOffset = offset + .01;

            popupAllamp.HorizontalOffset = offset;
        }


        /// <summary>
        /// Same nudge-and-restore as the other three popups, here for the popup under
        /// tbHozzatTitulus.
        /// </summary>
        void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double offset = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = offset + .01;

            popupTitulus.HorizontalOffset = offset;
        }

        void w_LocationChanged(object sender, EventArgs e)
        {
            double offset = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = offset + .01;

            popupTitulus.HorizontalOffset = offset;
        }
        #endregion

        /// <summary>
        /// The setter also announces VanHozzat and HozzatRecord, because both depend on the freshly
        /// loaded list and nothing else notifies about them after a reload.
        /// </summary>
        public ICollectionView HozzatRecords
        {
            get { return m_HozzatsView; }
            set {
                    m_HozzatsView = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("HozzatRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanHozzat"));
                        PropertyChanged(this, new PropertyChangedEventArgs("HozzatRecord"));
                    }
            }
        }

        private EditableHozzatartozoRecord m_HozzatRecord = null;
        public EditableHozzatartozoRecord HozzatRecord
        {
            get { return m_HozzatRecord;}
            set
            {
                // Reference comparison; assigning the same instance again raises no notification.
                if (m_HozzatRecord == value) return;
                m_HozzatRecord = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HozzatRecord"));
                }
            }
        }

        /// <summary>
        /// Returns false after Dispose has set the list to null, and false for an empty list.
        /// </summary>
        public bool VanHozzat
        {
            get
            {
                if (m_Hozzats == null) return false;
                return (m_Hozzats.Count > 0);
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        /// <summary>
        /// A null current item, such as while the list is being cleared, leaves the previous
        /// HozzatRecord in place.
        /// </summary>
        private void HozzatDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (HozzatRecords.CurrentItem != null)
                HozzatRecord = (EditableHozzatartozoRecord)HozzatRecords.CurrentItem;
        }

        /// <summary>
        /// Rebuilds the list from dbclient and tries to keep aktrec selected by matching
        /// hozzat_azon. For example, if aktrec has hozzat_azon 7 and the reload still contains 7,
        /// that row becomes current. If 7 was removed, or aktrec is null, the first row is current
        /// instead. If the list is empty, a blank record for m_Dolgkod is shown so the form always
        /// has a HozzatRecord.
        /// </summary>
        private void LoadDataToGrid(int Dolgkod, EditableHozzatartozoRecord aktrec)
        {
            m_Hozzats.Clear();

            List<Hozzat> lst = dbclient.GetHozzatartozoForDolg(Dolgkod);
            foreach (Hozzat item in lst)
            {
                EditableHozzatartozoRecord hrec = new EditableHozzatartozoRecord(dbclient, item);
                m_Hozzats.Add(hrec);
            }

            // GetDefaultView is called for the same collection each time; the assignment matters
            // mainly because the setter raises the notifications listed above.
            HozzatRecords  = CollectionViewSource.GetDefaultView(m_Hozzats);
            HozzatRecords.Refresh();


            if (aktrec == null)
                HozzatRecords.MoveCurrentToFirst();
            else
            {
                bool tal = false;
                foreach (EditableHozzatartozoRecord rec in HozzatRecords)
                {
                    if (rec.Record.hozzat_azon == aktrec.Record.hozzat_azon)
                    {
                        HozzatRecords.MoveCurrentTo(rec);
                        tal = true;
                        break;
                    }
                }

                if (!tal) HozzatRecords.MoveCurrentToFirst();
            }

            if (HozzatRecords.CurrentItem != null)
            {
                HozzatRecord = (EditableHozzatartozoRecord)HozzatRecords.CurrentItem;
            }
            else
            {
                // With no rows, CurrentItem is null, and this new record is not added to
                // m_Hozzats.
                HozzatRecord = new EditableHozzatartozoRecord(dbclient, m_Dolgkod);
            }
        }
        /// <summary>
        /// The new record stays outside m_Hozzats until it is saved and the list is reloaded;
        /// UjHozzat later selects the insert operation in TarolButton_Click.
        /// </summary>
        private void UjHozzatButton_Click(object sender, RoutedEventArgs e)
        {
            HozzatRecord = new EditableHozzatartozoRecord(dbclient,m_Dolgkod);
            HozzatRecord.UjHozzat = true;
            HozzatRecord.InEditMode = true;
            HozzatRecord.BeginEdit();
        }

        /// <summary>
        /// Edits the grid's current row in place; CancelEdit in MegsemButton_Click is what rolls
        /// the changes back.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (HozzatRecords.CurrentItem != null)
            {
                HozzatRecord = (EditableHozzatartozoRecord)HozzatRecords.CurrentItem;
                HozzatRecord.UjHozzat = false;
                HozzatRecord.InEditMode = true;
                HozzatRecord.BeginEdit();
                HozzatRecord.IsValid();
            }
        }

        /// <summary>
        /// Acts only after the user confirms; the record passes to HozzatartozoMuv with operation
        /// code 2.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (HozzatRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableHozzatartozoRecord rec = (EditableHozzatartozoRecord)m_HozzatsView.CurrentItem;
                    string hibastr = string.Empty;
                    if (!dbclient.HozzatartozoMuv(rec.Record,2,ref hibastr))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK,MessageBoxImage.Hand);
                    }
                    else
                    {
                        // After a successful call, the list reloads with a null aktrec, so the
                        // first remaining row becomes current.
                        LoadDataToGrid(m_Dolgkod, null);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the current row selected across the reload when its hozzat_azon still exists; with
        /// no current row, the first one is selected.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            var rec = (EditableHozzatartozoRecord)m_HozzatsView.CurrentItem;

            LoadDataToGrid(m_Dolgkod, rec);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Both address fields are converted by CimXmlbe into the stored record before the save
            // call, so unconverted address edits are never sent.
            m_HozzatRecord.Record.hozzat_cim = dbclient.CimXmlbe(m_HozzatRecord.HozzatCim);
            m_HozzatRecord.Record.hozzat_ideiglenes = dbclient.CimXmlbe(m_HozzatRecord.HozzatIdeiglenes);
            string hibastr = string.Empty;
            // UjHozzat picks Rogzites for a record created by UjHozzatButton_Click and Modositas
            // for one taken from the grid.
            if (dbclient.HozzatartozoMuv(m_HozzatRecord.Record,m_HozzatRecord.UjHozzat ? (short)MuvType.Rogzites : (short)MuvType.Modositas,ref hibastr))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                // Edit mode ends only on success and before the reload. A record that was just
                // inserted is reselected only if its hozzat_azon matches a reloaded row; otherwise
                // the first row is chosen.
                m_HozzatRecord.InEditMode = false;
                m_HozzatRecord.EndEdit();
                LoadDataToGrid(m_Dolgkod, m_HozzatRecord);
            }
            else
            {
                // On failure the record stays in edit mode with the user's input, so it can be
                // corrected and saved again.
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibastr,"Hiba",MessageBoxButton.OK,MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Rolls back the edit, then shows the grid's current row again; for a new record this
        /// discards it, because it was never in the list.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_HozzatRecord.InEditMode = false;
            m_HozzatRecord.CancelEdit();
            if (HozzatRecords.CurrentItem != null)
                HozzatRecord = (EditableHozzatartozoRecord)HozzatRecords.CurrentItem;
        }

        #region Segédeljárások
        #region Popup-ok bezárása
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }
        /// <summary>
        /// Clears all four flags; the focus handlers call this before opening their own popup, so
        /// those handlers leave at most one popup open.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            TitulusPopupVisible = false;
            AllampPopupVisible = false;
            CimKozteruletJellegPopupVisible = false;
            IdeigCimKozteruletJellegPopupVisible = false;
        }
        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }
        #endregion
        #region ALT+betű gyorsbillentyűk felügyelete
        /// <summary>
        /// Tunnelling handler, so the Alt shortcuts work whichever child control has the focus.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Exact comparison, so Ctrl+Alt or Shift+Alt combinations are ignored.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // While Alt is held, WPF reports Key.System in Key and puts the pressed letter in
                // SystemKey.
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Saving is gated by the validation counter rather than by the button's
                        // IsEnabled, unlike the other shortcuts.
                        if (Tarolhat)
                            TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J:
                        if (UjHozzatButton.IsEnabled)
                            UjHozzatButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjHozzatButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
        #region Validation rule error kezelés
        /// <summary>
        /// Counts errors as they are added and removed. For example, two invalid fields make the
        /// count 2 and Tarolhat false; once both are corrected it returns to 0 and saving is
        /// allowed again.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Errors from tbHozzatAdosz are ignored in both directions, so they never block saving
            // and the count stays balanced.
            if ((sender as Control).Name == "tbHozzatAdosz") return;
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
            {
                m_ErrorCount--;
            }
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }
        #endregion
        #endregion
        #region Titulus beolvasó során

        /// <summary>
        /// Raises a change notification only on a real change, so repeated closes from
        /// OsszesPopupLetilt cost nothing.
        /// </summary>
        public bool TitulusPopupVisible
        {
            get { return m_TitulusPopupVisible; }
            set
            {
                if (m_TitulusPopupVisible == value) return;
                m_TitulusPopupVisible = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("TitulusPopupVisible"));
            }
        }

        private void TitulusListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TitulusVisszaAd();
        }

        /// <summary>
        /// Closing every popup first means that moving between lookup fields never leaves two
        /// popups open.
        /// </summary>
        private void tbHozzatTitulus_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            TitulusPopupVisible = true;
        }

        private void tbHozzatTitulus_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The lookup is null before the constructor creates it, because LoadDataToGrid runs
            // first and may update bound text, and again after Dispose clears it.
            if (tituluswind != null)
            {
                tituluswind.Keresett = HozzatRecord.HozzatTitulus;
            }
        }



        /// <summary>
        /// The key is not marked handled, so Tab still moves the focus after the value has been
        /// copied.
        /// </summary>
        private void tbHozzatTitulus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                // A blank field is left as it is rather than filled from the lookup's current row.
                if (!string.IsNullOrWhiteSpace(HozzatRecord.HozzatTitulus)) TitulusVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    TitulusPopupVisible = false;
                }
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            TitulusVisszaAd();
        }

        /// <summary>
        /// Copies the lookup's current row into the record; with no current row, the popup stays
        /// open and nothing changes.
        /// </summary>
        private void TitulusVisszaAd()
        {
            if (tituluswind.TitulusRecords.CurrentItem != null)
            {
                m_HozzatRecord.HozzatTitulus = ((EditableTitulusRecord)tituluswind.TitulusRecords.CurrentItem).TitulusNev;
                TitulusPopupVisible = false;
            }
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            TitulusPopupVisible = false;
        }

        #endregion
        #region Állampolgárság beolvasása
        public bool AllampPopupVisible
        {
            get { return m_AllampPopupVisible; }
            set
            {
                if (m_AllampPopupVisible == value) return;
                m_AllampPopupVisible = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("AllampPopupVisible"));
            }
        }
        /// <summary>
        /// Copies Allamkod, a code, into HozzatAllamp; if the lookup has no current row, the popup
        /// remains open.
        /// </summary>
        private void AllampVisszaAd()
        {
            if (allampwind.AllampRecords.CurrentItem != null)
            {
                m_HozzatRecord.HozzatAllamp = ((EditableAllampRecord)allampwind.AllampRecords.CurrentItem).Allamkod;
                AllampPopupVisible = false;
            }

        }
        private void AllampListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AllampVisszaAd();
        }

        private void tbAllamp_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            AllampPopupVisible = true;
        }


        private void tbAllamp_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (allampwind != null)
            {
                // The lookup is filtered with the record's AllamPolgNev value.
                allampwind.Keresett = HozzatRecord.AllamPolgNev;
            }
        }

        private void tbAllamp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Unlike the other lookups, Return or Tab copies the current entry even when the field
            // is blank.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                AllampVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    AllampPopupVisible = false;
                }
            }
        }

        private void btnPopupAllampK_Click(object sender, RoutedEventArgs e)
        {
            AllampVisszaAd();
        }

        private void btnPopupAllampC_Click(object sender, RoutedEventArgs e)
        {
            AllampPopupVisible = false;
        }
        #endregion
        #region Cím beolvasása
        #region Lakcím
        public bool CimKozteruletJellegPopupVisible
        {
            get { return m_CimKozteruletJellegPopupVisible; }
            set
            {
                if (m_CimKozteruletJellegPopupVisible == value) return;
                m_CimKozteruletJellegPopupVisible = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CimKozteruletJellegPopupVisible"));
            }
        }
        private void KozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CimKozterJellegVisszaAd();
        }

        /// <summary>
        /// Both address lookups are separate instances of the same control type, so each keeps its
        /// own filter and current row.
        /// </summary>
        private void tbCimKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            CimKozteruletJellegPopupVisible = true;
        }


        private void tbCimKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (cimkozterjwind != null)
            {
                cimkozterjwind.Keresett = HozzatRecord.CimKozteruletJelleg;
            }
        }

        private void tbCimKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(HozzatRecord.CimKozteruletJelleg)) CimKozterJellegVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    CimKozteruletJellegPopupVisible = false;
                }
            }
        }

        private void btnPopupCimK_Click(object sender, RoutedEventArgs e)
        {
            CimKozterJellegVisszaAd();
        }

        private void btnPopupCimC_Click(object sender, RoutedEventArgs e)
        {
            CimKozteruletJellegPopupVisible = false;
        }

        /// <summary>
        /// Writes KozterMegnev into the permanent address field only; the temporary address uses
        /// its own lookup and its own method.
        /// </summary>
        private void CimKozterJellegVisszaAd()
        {
            if (cimkozterjwind.KozterjRecords.CurrentItem != null)
            {
                m_HozzatRecord.CimKozteruletJelleg = ((EditableKozterjRecord)cimkozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                CimKozteruletJellegPopupVisible = false;
            }
        }
        #endregion
        #region Ideiglenes cím
        public bool IdeigCimKozteruletJellegPopupVisible
        {
            get { return m_IdeigCimKozteruletJellegPopupVisible; }
            set
            {
                if (m_IdeigCimKozteruletJellegPopupVisible == value) return;
                m_IdeigCimKozteruletJellegPopupVisible = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IdeigCimKozteruletJellegPopupVisible"));
            }
        }
        private void IdeigKozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IdeigCimKozterJellegVisszaAd();
        }

        private void tbIdeigCimKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            IdeigCimKozteruletJellegPopupVisible = true;
        }


        private void tbIdeigCimKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (ideigcimkozterjwind != null)
            {
                ideigcimkozterjwind.Keresett = HozzatRecord.IdeigCimKozteruletJelleg;
            }
        }

        private void tbIdeigCimKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(HozzatRecord.IdeigCimKozteruletJelleg)) IdeigCimKozterJellegVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    IdeigCimKozteruletJellegPopupVisible = false;
                }
            }
        }

        private void btnPopupIdeigCimK_Click(object sender, RoutedEventArgs e)
        {
            IdeigCimKozterJellegVisszaAd();
        }

        private void btnPopupIdeigCimC_Click(object sender, RoutedEventArgs e)
        {
            IdeigCimKozteruletJellegPopupVisible = false;
        }

        /// <summary>
        /// Same as CimKozterJellegVisszaAd, but it reads the second lookup and writes
        /// IdeigCimKozteruletJelleg.
        /// </summary>
        private void IdeigCimKozterJellegVisszaAd()
        {
            if (ideigcimkozterjwind.KozterjRecords.CurrentItem != null)
            {
                m_HozzatRecord.IdeigCimKozteruletJelleg = ((EditableKozterjRecord)ideigcimkozterjwind.KozterjRecords.CurrentItem).KozterMegnev;
                IdeigCimKozteruletJellegPopupVisible = false;
            }
        }
        #endregion
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Makes a repeated Dispose a no-op, since the second pass would touch lookups and a list
        /// that are already null.
        /// </summary>
        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// All cleanup runs whatever the value of disposing, because every step only detaches
        /// handlers or releases references held by this control.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {
            }

            // Each window is checked because Loaded may not have run, or GetWindow may have
            // returned null.
            if (w != null)
            {
                w.LocationChanged -= new EventHandler(w_LocationChanged);
                w.SizeChanged -= new SizeChangedEventHandler(w_SizeChanged);
            }

            if (wa != null)
            {
                wa.LocationChanged -= new EventHandler(wa_LocationChanged);
                wa.SizeChanged -= new SizeChangedEventHandler(wa_SizeChanged);
            }
            if (wc != null)
            {
                wc.LocationChanged -= new EventHandler(wc_LocationChanged);
                wc.SizeChanged -= new SizeChangedEventHandler(wc_SizeChanged);
            }

            if (wi != null)
            {
                wi.LocationChanged -= new EventHandler(wi_LocationChanged);
                wi.SizeChanged -= new SizeChangedEventHandler(wi_SizeChanged);
            }


            // Detaching these handlers drops the references the lookups hold back to this control
            // through their grids.
            tituluswind.TitulusListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(TitulusListDataGrid_MouseDoubleClick);
            allampwind.AllampListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(AllampListDataGrid_MouseDoubleClick);
            cimkozterjwind.KozterjListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(KozterjListDataGrid_MouseDoubleClick);
            ideigcimkozterjwind.KozterjListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(IdeigKozterjListDataGrid_MouseDoubleClick);


            tituluswind = null;
            allampwind = null;
            cimkozterjwind = null;
            ideigcimkozterjwind = null;
            // Removes every subscriber, so no bound view is notified after disposal.
            PropertyChanged = null;


            // Removes the lookup controls from their host panels.
            stTitulus.Children.Clear();
            stAllamp.Children.Clear();
            stCim.Children.Clear();
            stIdeigCim.Children.Clear();

            this.PreviewKeyDown -= new KeyEventHandler(UserControl_PreviewKeyDown);
            // After this, VanHozzat returns false, and the TextChanged handlers skip their work
            // because the lookups are null.
            m_Hozzats.Clear();
            m_Hozzats = null;
            Application.Current.Deactivated -= new EventHandler(Current_Deactivated);
            disposed = true;
        }
        #endregion

        /// <summary>
        /// For each item returned for the current period and m_Dolgkod, runs two independent
        /// passes, one with type code "06" and one with "11". Each pass loads the existing leave
        /// record or prepares a new one with 0 days, asks dbclient for a calculated day count, and,
        /// when that count is not zero, shows the current and calculated values and waits for OK
        /// before writing.
        /// </summary>
        private void SzabadsagButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztos szeretné átszámoltatni a gyermek után járó szabadság napok számát?", "Kérdés",MessageBoxButton.OKCancel ) == MessageBoxResult.OK)
            {
                // Each item carries its own DolgAlkId and dates, so one Dolgkod can produce
                // several prompt pairs.
                List<DolgAlkGyerekSzabhoz> lst = dbclient.DolgalkokSzabadsaghoz(prgvar.Aktidoszak_id, m_Dolgkod);

                bool Valtozott = false;
                foreach (DolgAlkGyerekSzabhoz item in lst)
                {
                    // Whether the record already exists determines both the wording of the prompt
                    // and the choice between Rogzites and Modositas.
                    bool UjSzabadsag = true;

                    Szab szabrec = dbclient.GetSzabadsagRecord(item.DolgAlkId, prgvar.Aktidoszak_id, "06");
                    // gyermekekre felos szabadsag elofordulasa
                    if (szabrec != null)
                    {
                        UjSzabadsag = false;
                    }
                    else
                    {
                        UjSzabadsag = true;
                        szabrec = new Szab();
                        szabrec.dolg_alk_id = item.DolgAlkId;
                        szabrec.szabtip_azon = "06";
                        szabrec.ev = prgvar.Aktidoszak_id;
                        szabrec.szab_nap = (short)0;
                    }

                    short gyermekkedvszamol = dbclient.GyerekSzabadsagNapSzamol(item.DolgAlkId, prgvar.Aktidoszak_id, true);

                    // A calculated 0 skips the prompt, and an existing record is left unchanged
                    // even if it holds days.
                    if (gyermekkedvszamol != 0)
                    {
                        string msg = string.Empty;
                        // BelepDat is read with .Value, so it must be set; a null KilepDat prints
                        // an empty end date, for example "(2020.01.15-)".
                        msg += "A dolgozó " + item.AlkMegnev + " (" + item.BelepDat.Value.ToString("yyyy.MM.dd") + "-" + (item.KilepDat == null ? "" : item.KilepDat.Value.ToString("yyyy.MM.dd")) + ") alkalmazás módjában" + Environment.NewLine;
                        if (UjSzabadsag)
                        {
                            msg += "a gyermekek után járó szabadság  napjainak száma jelenleg nincs megadva " + Environment.NewLine;
                        }
                        else
                        {
                            msg += "a gyermekek után járó szabadság  napjainak száma jelenleg: " + szabrec.szab_nap.ToString() + Environment.NewLine;
                        }
                        msg += "A program által számolt arányosított gyermekek után járó szabadság napok száma: " + gyermekkedvszamol.ToString() + Environment.NewLine;
                        msg += "Szeretné hogy a program átírja a gyermekek után járó pótszabadság napok számát?";
                        if (MessageBox.Show(msg, "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {
                            string hibastr = string.Empty;
                            // For example, a stored 2 days and a calculated 4 become 4 and are
                            // written with Modositas; if no record existed, the value is written
                            // with Rogzites.
                            szabrec.szab_nap = gyermekkedvszamol;
                            Valtozott = true;
                            if (!dbclient.SzabMuv(szabrec, UjSzabadsag ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibastr))
                            {
                                MessageBox.Show("Hiba történt szabadság napok tárolása közben:" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }

                        }
                    }

                    // Reset before the second pass so that the result of the first pass cannot
                    // affect it.
                    UjSzabadsag = true;
                    Szab szabrec2 = dbclient.GetSzabadsagRecord(item.DolgAlkId, prgvar.Aktidoszak_id, "11");

                    if (szabrec2 != null)
                    {
                        UjSzabadsag = false;
                    }
                    else
                    {
                        UjSzabadsag = true;
                        szabrec2 = new Szab();
                        szabrec2.dolg_alk_id = item.DolgAlkId;
                        szabrec2.szabtip_azon = "11";
                        szabrec2.ev = prgvar.Aktidoszak_id;
                        szabrec2.szab_nap = (short)0;
                    }

                    // Works like the first pass but uses its own record, szabrec2, and its own
                    // calculation, so accepting one prompt does not affect the other.
                    short fogyatekoskedvszamol = dbclient.FogyatekosGyerekSzabadsagNapSzamol(item.DolgAlkId, prgvar.Aktidoszak_id, true);
                    if (fogyatekoskedvszamol != 0)
                    {
                        string msg = string.Empty;
                        msg += "A dolgozó " + item.AlkMegnev + " (" + item.BelepDat.Value.ToString("yyyy.MM.dd") + "-" + (item.KilepDat == null ? "" : item.KilepDat.Value.ToString("yyyy.MM.dd")) + ") alkalmazás módjában" + Environment.NewLine;
                        if (UjSzabadsag)
                        {
                            msg += "a fogyatékkel élő gyermekek után járó pótszabadság  napjainak száma jelenleg nincs megadva " + Environment.NewLine;
                        }
                        else
                        {
                            msg += "a fogyatékkal élő gyermekek után járó pótszabadság  napjainak száma jelenleg: " + szabrec2.szab_nap.ToString() + Environment.NewLine;
                        }
                        msg += "A program által számolt arányosított fogyatékkel élő gyermekek után járó pótszabadság napok száma: " + fogyatekoskedvszamol.ToString() + Environment.NewLine;
                        msg += "Szeretné hogy a program átírja a fogyatékkal élő gyermekek után járó pótszabadság napok számát?";
                        if (MessageBox.Show(msg, "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {
                            string hibastr = string.Empty;
                            szabrec2.szab_nap = fogyatekoskedvszamol;
                            Valtozott = true;
                            if (!dbclient.SzabMuv(szabrec2, UjSzabadsag ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref hibastr))
                            {
                                MessageBox.Show("Hiba történt szabadság napok tárolása közben:" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }

                        }
                    }
                }

                // Valtozott is set as soon as the user accepts any prompt; this message appears
                // only when no prompt was accepted or none was shown.
                if (!Valtozott)
                {
                    MessageBox.Show("A hozzátartozóknál megadott adatok alapján a dolgozónak nem adható gyerek után járó pótszabadság.", "Informció", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }


        }
    }
}
