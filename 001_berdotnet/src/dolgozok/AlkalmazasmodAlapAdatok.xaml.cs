using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet.dolgozok
{
    /// <summary>
    /// Interaction logic for AlkalmazasmodAlapAdatok.xaml
    /// </summary>
    public partial class AlkalmazasmodAlapAdatok : UserControl, System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Record being edited; set once in the constructor through the DolgAlkRecord property,
        /// read by every lookup and every save step, and set to null in Dispose.
        /// </summary>
        EditableDolgAlkRecord m_DolgAlkRecord = null;
        /// <summary>
        /// Records the edited entry may continue; created empty in the constructor and filled only
        /// in edit mode when ElozoDolgAlkId is 0, so it is never null until Dispose clears it.
        /// </summary>
        List<EditableDolgAlkRecord> m_FolytathatoDolgalkok = null;
        /// <summary>
        /// Number of validation errors currently reported by the form; Validation_Error adds one
        /// per Added and removes one per Removed event, and Tarolhat allows saving only at 0.
        /// </summary>
        int m_ErrorCount = 0;
        /// <summary>
        /// Data provider passed in by the caller; it is handed to every lookup control built in the
        /// constructor and used for all reads and writes in TarolButton_Click.
        /// </summary>
        berdataprovider dbclient = null;

        /// <summary>Ablak figyelése a popupok áthúzásához</summary>
        Window wa = null;
        /// <summary>
        /// Each lookup text box gets its own cached window reference so Dispose can detach exactly
        /// the handlers Loaded attached; a null entry means GetWindow found no window and nothing
        /// was attached for that box.
        /// </summary>
        Window wsz = null;
        Window wk = null;
        Window wf = null;
        Window wf93 = null;
        Window wsza = null;
        Window wt = null;
        Window wsza25 = null;
        Window wt25 = null;
        Window walkm = null;
        Window wbj = null;
        Window wber = null;

        EditableDolgozoRecord m_DolgRec;

        /// <summary>
        /// Requires a non-null dolgalkrec, since its InEditMode and ElozoDolgAlkId are read right
        /// away; dbclient must be stored before the lookups are built because each one receives it.
        /// </summary>
        public AlkalmazasmodAlapAdatok(berdataprovider DBClient, EditableDolgAlkRecord dolgalkrec, EditableDolgozoRecord dolgrec)
        {
            // InitializeComponent runs before any lookup control exists, which is why every
            // TextChanged handler checks its lookup for null before using it.
            InitializeComponent();
            // Binding to the control itself lets the XAML read DolgAlkRecord, Tarolhat, the focus
            // flags and the popup visibility flags directly from this class.
            DataContext = this;
            dbclient = DBClient;

            alkmodwind = new wind_alkmod(dbclient);
            szervwind = new wind_szerv(dbclient);
            kilepwind = new wind_kilep(dbclient);
            // Feor, Szakma and Teaor each have two instances of the same lookup type that differ
            // only in the second argument, 0 or 1; the instance built with 1 feeds the Feor93,
            // SzakmaKod25 or TeaorKod25 field of the record.
            feorwind = new wind_feor(dbclient, 0);
            feor93wind = new wind_feor(dbclient, 1);
            szakmawind = new wind_szakmakod(dbclient, 0);
            teaorwind = new wind_teaor(dbclient, 0);
            szakma25wind = new wind_szakmakod(dbclient, 1);
            teaor25wind = new wind_teaor(dbclient, 1);
            alkminwind = new wind_alkmin(dbclient);
            bjogviszwind = new wind_bjogvisz(dbclient);
            berezwind = new wind_berez(dbclient);

            // Created before the edit-mode check so VanFolytathatoDolgAlk and FolytathatoDolgAlkok
            // always see a list, empty when nothing is loaded.
            m_FolytathatoDolgalkok = new List<EditableDolgAlkRecord>();
            // Assigning through the property raises PropertyChanged, so bindings set up by
            // InitializeComponent re-read the record.
            DolgAlkRecord = dolgalkrec;
            m_DolgRec = dolgrec;

            // Outside edit mode the form only shows the record: no edit is begun and no
            // continuable records are queried.
            if (DolgAlkRecord.InEditMode)
            {
                // BeginEdit pairs with EndEdit after a fully successful save and with CancelEdit
                // when the user declines or presses the cancel button.
                DolgAlkRecord.BeginEdit();
                // Only a record not yet linked to a previous one looks up candidates to continue;
                // a linked record skips the query and keeps the list empty.
                if (dolgalkrec.ElozoDolgAlkId == 0)
                {
                    // Candidates are queried by the employee code and this record's entry date,
                    // and each one is wrapped in an editable record so it can be shown like the
                    // edited one.
                    List<Dolgalk> fdalkok = dbclient.FolytathatoDolgalkList(dolgalkrec.DolgKod, dolgalkrec.DolgAlkBelep);
                    foreach (var aDolg in fdalkok)
                    {
                        m_FolytathatoDolgalkok.Add(new EditableDolgAlkRecord(dbclient, aDolg));
                    }
                    // VanFolytathatoDolgAlk is computed from the list and has no setter, so its
                    // change is announced by hand once the list is filled.
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("VanFolytathatoDolgAlk"));
                }
            }
            // Each lookup control goes into its host panel and its grid's double-click is routed
            // to the matching VisszaAd method; Dispose removes these same twelve handlers.
            stAlkmod.Children.Add(alkmodwind);
            alkmodwind.AlkmodListDataGrid.MouseDoubleClick += AlkmodListDataGrid_MouseDoubleClick;
            stSzerv.Children.Add(szervwind);
            szervwind.SzervListDataGrid.MouseDoubleClick += SzervListDataGrid_MouseDoubleClick;
            stKilep.Children.Add(kilepwind);
            kilepwind.KilepListDataGrid.MouseDoubleClick += KilepListDataGrid_MouseDoubleClick;
            stFeor.Children.Add(feorwind);
            feorwind.FeorListDataGrid.MouseDoubleClick += FeorListDataGrid_MouseDoubleClick;
            stFeor93.Children.Add(feor93wind);
            feor93wind.FeorListDataGrid.MouseDoubleClick += Feor93ListDataGrid_MouseDoubleClick;
            stSzakma.Children.Add(szakmawind);
            szakmawind.SzakmakodListDataGrid.MouseDoubleClick += SzakmakodListDataGrid_MouseDoubleClick;
            stTeoar.Children.Add(teaorwind);
            teaorwind.TeaorListDataGrid.MouseDoubleClick += TeaorListDataGrid_MouseDoubleClick;
            stSzakma25.Children.Add(szakma25wind);
            szakma25wind.SzakmakodListDataGrid.MouseDoubleClick += Szakmakod25ListDataGrid_MouseDoubleClick;
            stTeoar25.Children.Add(teaor25wind);
            teaor25wind.TeaorListDataGrid.MouseDoubleClick += Teaor25ListDataGrid_MouseDoubleClick;
            stAlkmin.Children.Add(alkminwind);
            alkminwind.AlkminListDataGrid.MouseDoubleClick += AlkminListDataGrid_MouseDoubleClick;
            stBjogvisz.Children.Add(bjogviszwind);
            bjogviszwind.BjogviszListDataGrid.MouseDoubleClick += BjogviszListDataGrid_MouseDoubleClick;
            stBerez.Children.Add(berezwind);
            berezwind.BerezListDataGrid.MouseDoubleClick += BerezListDataGrid_MouseDoubleClick;
            // GetWindow needs the control to sit in the visual tree, so the window hooks wait
            // until Loaded.
            this.Loaded += AlkalmazasmodAlapAdatok_Loaded;
            // Every popup is closed when the application loses activation, so none stays open
            // while the program is in the background; Dispose detaches this because
            // Application.Current outlives the control and would otherwise keep it referenced.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Unhooks itself first, caches the window of each lookup text box with its move and resize
        /// handlers, then sets the initial focus flags from the record's state.
        /// </summary>
        private void AlkalmazasmodAlapAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-added to a visual tree; unhooking keeps
            // the window handlers from being attached a second time.
            this.Loaded -= AlkalmazasmodAlapAdatok_Loaded;
            // GetWindow returns null when the box is not inside a window, and then no handler is
            // attached for that box.
            wa = Window.GetWindow(tbAlkmod);
            if (wa != null)
            {
                wa.LocationChanged += wa_LocationChanged;
                wa.SizeChanged += wa_SizeChanged;
            }
            wsz = Window.GetWindow(tbSzerv);
            if (wsz != null)
            {
                wsz.LocationChanged += wsz_LocationChanged;
                wsz.SizeChanged += wsz_SizeChanged;
            }
            wk = Window.GetWindow(tbKilepMod);
            if (wk != null)
            {
                wk.LocationChanged += wk_LocationChanged;
                wk.SizeChanged += wk_SizeChanged;
            }
            wf = Window.GetWindow(tbFeor);
            if (wf != null)
            {
                wf.LocationChanged += wf_LocationChanged;
                wf.SizeChanged += wf_SizeChanged;
            }
            wf93 = Window.GetWindow(tbFeor93);
            if (wf93 != null)
            {
                wf93.LocationChanged += wf93_LocationChanged;
                wf93.SizeChanged += wf93_SizeChanged;
            }
            wsza = Window.GetWindow(tbSzakmaKod);
            if (wsza != null)
            {
                wsza.LocationChanged += wsza_LocationChanged;
                wsza.SizeChanged += wsza_SizeChanged;
            }
            wsza25 = Window.GetWindow(tbSzakmaKod25);
            if (wsza25 != null)
            {
                wsza25.LocationChanged += wsza25_LocationChanged;
                wsza25.SizeChanged += wsza25_SizeChanged;
            }
            wt = Window.GetWindow(tbTeaorKod);
            if (wt != null)
            {
                wt.LocationChanged += wt_LocationChanged;
                wt.SizeChanged += wt_SizeChanged;
            }
            wt25 = Window.GetWindow(tbTeaorKod25);
            if (wt25 != null)
            {
                wt25.LocationChanged += wt25_LocationChanged;
                wt25.SizeChanged += wt25_SizeChanged;
            }
            walkm = Window.GetWindow(tbAlkminKod);
            if (walkm != null)
            {
                walkm.LocationChanged += walkm_LocationChanged;
                walkm.SizeChanged += walkm_SizeChanged;
            }
            wbj = Window.GetWindow(tbBjogviszKod);
            if (wbj != null)
            {
                wbj.LocationChanged += wbj_LocationChanged;
                wbj.SizeChanged += wbj_SizeChanged;
            }
            wber = Window.GetWindow(tbBerez);
            if (wber != null)
            {
                wber.LocationChanged += wber_LocationChanged;
                wber.SizeChanged += wber_SizeChanged;
            }
            // In edit mode exactly one flag becomes true. Example: UjDolgAlk true with an empty
            // candidate list gives UjRegi false, Szerv false and Alkmod true; UjDolgAlk true with
            // candidates focuses UjRegi; UjDolgAlk false focuses Szerv.
            if (DolgAlkRecord.InEditMode)
            {
                IsUjRegiFocused = DolgAlkRecord.UjDolgAlk && VanFolytathatoDolgAlk;
                IsSzervFocused = !DolgAlkRecord.UjDolgAlk;
                IsAlkmodFocused = DolgAlkRecord.UjDolgAlk && !VanFolytathatoDolgAlk;
            }
            else
            {
                IsUjRegiFocused = false;
                IsSzervFocused = false;
                m_IsAlkmodFocused = false;
            }
        }

        /// <summary>
        /// Moving the offset by 0.01 and straight back makes the popup recompute its placement
        /// against its target, so an open popup stays beside its box after the window is resized; a
        /// WPF Popup otherwise keeps its old screen position.
        /// </summary>
        private void wber_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupBerez.HorizontalOffset;
            popupBerez.HorizontalOffset = hb + 0.01;
            popupBerez.HorizontalOffset = hb;
        }

        /// <summary>
        /// Same nudge for a window move, so the open Berez popup is placed again next to its box.
        /// </summary>
        private void wber_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupBerez.HorizontalOffset;
            popupBerez.HorizontalOffset = hb + 0.01;
            popupBerez.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Bjogvisz popup, restoring the original offset after the placement
        /// is recomputed.
        /// </summary>
        private void wbj_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupBjogvisz.HorizontalOffset;
            popupBjogvisz.HorizontalOffset = hb + 0.01;
            popupBjogvisz.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Bjogvisz popup.
        /// </summary>
        private void wbj_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupBjogvisz.HorizontalOffset;
            popupBjogvisz.HorizontalOffset = hb + 0.01;
            popupBjogvisz.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Alkmin popup; the net offset change is zero.
        /// </summary>
        private void walkm_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupAlkmin.HorizontalOffset;
            popupAlkmin.HorizontalOffset = hb + 0.01;
            popupAlkmin.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Alkmin popup.
        /// </summary>
        private void walkm_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupAlkmin.HorizontalOffset;
            popupAlkmin.HorizontalOffset = hb + 0.01;
            popupAlkmin.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Teaor popup.
        /// </summary>
        private void wt_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupTeaor.HorizontalOffset;
            popupTeaor.HorizontalOffset = hb + 0.01;
            popupTeaor.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Teaor popup.
        /// </summary>
        private void wt_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupTeaor.HorizontalOffset;
            popupTeaor.HorizontalOffset = hb + 0.01;
            popupTeaor.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Teaor25 popup, which is handled separately from Teaor because it
        /// has its own window hook.
        /// </summary>
        private void wt25_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupTeaor25.HorizontalOffset;
            popupTeaor25.HorizontalOffset = hb + 0.01;
            popupTeaor25.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Teaor25 popup.
        /// </summary>
        private void wt25_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupTeaor25.HorizontalOffset;
            popupTeaor25.HorizontalOffset = hb + 0.01;
            popupTeaor25.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Szakmakod popup.
        /// </summary>
        private void wsza_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupSzakmakod.HorizontalOffset;
            popupSzakmakod.HorizontalOffset = hb + 0.01;
            popupSzakmakod.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Szakmakod popup.
        /// </summary>
        private void wsza_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupSzakmakod.HorizontalOffset;
            popupSzakmakod.HorizontalOffset = hb + 0.01;
            popupSzakmakod.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Szakmakod25 popup.
        /// </summary>
        private void wsza25_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupSzakmakod25.HorizontalOffset;
            popupSzakmakod25.HorizontalOffset = hb + 0.01;
            popupSzakmakod25.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Szakmakod25 popup.
        /// </summary>
        private void wsza25_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupSzakmakod25.HorizontalOffset;
            popupSzakmakod25.HorizontalOffset = hb + 0.01;
            popupSzakmakod25.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Feor popup.
        /// </summary>
        private void wf_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupFeor.HorizontalOffset;
            popupFeor.HorizontalOffset = hb + 0.01;
            popupFeor.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Feor popup.
        /// </summary>
        private void wf_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupFeor.HorizontalOffset;
            popupFeor.HorizontalOffset = hb + 0.01;
            popupFeor.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Feor93 popup.
        /// </summary>
        private void wf93_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupFeor93.HorizontalOffset;
            popupFeor93.HorizontalOffset = hb + 0.01;
            popupFeor93.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Feor93 popup.
        /// </summary>
        private void wf93_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupFeor93.HorizontalOffset;
            popupFeor93.HorizontalOffset = hb + 0.01;
            popupFeor93.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Kilep popup.
        /// </summary>
        private void wk_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupKilep.HorizontalOffset;
            popupKilep.HorizontalOffset = hb + 0.01;
            popupKilep.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Kilep popup.
        /// </summary>
        private void wk_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupKilep.HorizontalOffset;
            popupKilep.HorizontalOffset = hb + 0.01;
            popupKilep.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Szerv popup.
        /// </summary>
        private void wsz_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupSzerv.HorizontalOffset;
            popupSzerv.HorizontalOffset = hb + 0.01;
            popupSzerv.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Szerv popup.
        /// </summary>
        private void wsz_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupSzerv.HorizontalOffset;
            popupSzerv.HorizontalOffset = hb + 0.01;
            popupSzerv.HorizontalOffset = hb;
        }

        /// <summary>
        /// Resize nudge for the Alkmod popup.
        /// </summary>
        private void wa_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double hb = popupAlkmod.HorizontalOffset;
            popupAlkmod.HorizontalOffset = hb + 0.01;
            popupAlkmod.HorizontalOffset = hb;
        }

        /// <summary>
        /// Move nudge for the Alkmod popup.
        /// </summary>
        private void wa_LocationChanged(object sender, EventArgs e)
        {
            double hb = popupAlkmod.HorizontalOffset;
            popupAlkmod.HorizontalOffset = hb + 0.01;
            popupAlkmod.HorizontalOffset = hb;
        }

        /// <summary>
        /// Raising PropertyChanged on every assignment lets bindings whose path starts at
        /// DolgAlkRecord re-read the whole record.
        /// </summary>
        public EditableDolgAlkRecord DolgAlkRecord
        {
            get
            {
                return m_DolgAlkRecord;
            }
            set
            {
                m_DolgAlkRecord = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("DolgAlkRecord"));
            }
        }

        /// <summary>
        /// True only when a record is present, no validation error is pending and the record is in
        /// edit mode; Validation_Error announces a fresh value after every change of the error
        /// count.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                if (m_DolgAlkRecord != null)
                {
                    return m_ErrorCount == 0 && m_DolgAlkRecord.InEditMode;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Exposes the same list instance that the constructor fills; it is empty outside edit mode
        /// or when the record already has a previous record.
        /// </summary>
        public List<EditableDolgAlkRecord> FolytathatoDolgAlkok
        {
            get { return m_FolytathatoDolgalkok; }
        }

        /// <summary>
        /// False both for an empty list and after Dispose has set the list to null.
        /// </summary>
        public bool VanFolytathatoDolgAlk
        {
            get
            {
                if (m_FolytathatoDolgalkok != null)
                    return m_FolytathatoDolgalkok.Count > 0;
                else
                    return false;
            }
        }

        /// <summary>
        /// Date of the first affected payroll, in the order the provider returned them; cleared at
        /// the start of every save and set only after the record write succeeds, so it stays null
        /// when no payroll was affected or the user declined.
        /// </summary>
        private DateTime? m_ElsoModositandoIdoadatDatum = null;

        public DateTime? ElsoModositandoIdoadatDatum
        {
            get { return m_ElsoModositandoIdoadatDatum; }
        }

        bool m_IsUjRegiFocused = false;
        /// <summary>
        /// Drives focus of the UjRegi box from the view model side.
        /// </summary>
        public bool IsUjRegiFocused
        {
            get
            {
                return m_IsUjRegiFocused;
            }
            set
            {
                // Assigning the current value again still produces a change: the setter first
                // notifies with false, then stores the value and notifies again, so a binding
                // reacting to a change to true fires even when the flag was already true. Example:
                // flag true, set true, notifications carry false then true.
                if (m_IsUjRegiFocused == value)
                {
                    m_IsUjRegiFocused = false;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("IsUjRegiFocused"));
                }
                m_IsUjRegiFocused = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("IsUjRegiFocused"));
            }
        }

        bool m_IsAlkmodFocused = false;
        /// <summary>
        /// Same re-trigger setter as IsUjRegiFocused, for the mode lookup box.
        /// </summary>
        public bool IsAlkmodFocused
        {
            get
            {
                return m_IsAlkmodFocused;
            }
            set
            {
                if (m_IsAlkmodFocused == value)
                {
                    m_IsAlkmodFocused = false;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("IsAlkmodFocused"));
                }
                m_IsAlkmodFocused = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("IsAlkmodFocused"));
            }
        }

        bool m_IsSzervFocused = false;
        /// <summary>
        /// Same re-trigger setter as IsUjRegiFocused, for the Szerv box.
        /// </summary>
        public bool IsSzervFocused
        {
            get
            {
                return m_IsSzervFocused;
            }
            set
            {
                if (m_IsSzervFocused == value)
                {
                    m_IsSzervFocused = false;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("IsSzervFocused"));
                }
                m_IsSzervFocused = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("IsSzervFocused"));
            }
        }

        /// <summary>
        /// With Alt held WPF reports the letter in SystemKey rather than Key; the comparison with
        /// ModifierKeys.Alt is exact, so Alt combined with Ctrl or Shift does nothing here.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T saves only while Tarolhat is true; raising Click runs the button's
                        // normal handler, so the shortcut and the button share one save path.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        // Alt+S cancels unconditionally through the cancel button's Click handler.
                        MegsemButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, MegsemButton));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps m_ErrorCount in step with the form's validation state. Example: two Added events
        /// and one Removed event leave the count at 1, so Tarolhat stays false until the last error
        /// is removed.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat is computed, so its change is announced here after every count change.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Focus on a box without a lookup closes every popup, so no lookup stays open beside an
        /// unrelated field.
        /// </summary>
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// A date picker getting keyboard focus closes every popup for the same reason.
        /// </summary>
        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Goes through the property setters, so each popup that was open raises PropertyChanged
        /// and closes, while already closed ones stay silent.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            AlkmodPopupVisible = false;
            SzervPopupVisible = false;
            KilepPopupVisible = false;
            FeorPopupVisible = false;
            Feor93PopupVisible = false;
            SzakmaPopupVisible = false;
            TeaorPopupVisible = false;
            Szakma25PopupVisible = false;
            Teaor25PopupVisible = false;
            AlkminPopupVisible = false;
            BjogviszPopupVisible = false;
            BerezPopupVisible = false;
        }

        /// <summary>
        /// Saving runs in a fixed order. First the extra data is serialised into the record. Then
        /// the user confirms the effect on payrolls and on weekly hours. Only then is the record
        /// written, and the dependent data is updated only after that write succeeds. jovahagyott
        /// carries the user's answers, and tarolhato carries the outcome of the database steps.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Reset so a date left from an earlier save cannot be read as the result of this one.
            m_ElsoModositandoIdoadatDatum = null;
            // tarolhato starts true and only failing steps turn it false, except the continuation
            // call, which assigns its result directly.
            bool tarolhato = true;
            string hibaszoveg = string.Empty;
            bool jovahagyott = true;
            m_DolgAlkRecord.Record.dolg_alk_egyeb = dbclient.DolgalkEgyebAdatXmlbe(m_DolgAlkRecord.DolgAlkEgyeb);
            List<Szfej> befolyasoltszfejt = null;
            // Affected payrolls are looked up only when the entry or exit date in Record differs
            // from the Cache copy; other changes skip both the query and the first question.
            if (m_DolgAlkRecord.Record.dolg_alk_belep != m_DolgAlkRecord.Cache.dolg_alk_belep
                    || m_DolgAlkRecord.Record.dolg_alk_kilep != m_DolgAlkRecord.Cache.dolg_alk_kilep)
            {
                befolyasoltszfejt = dbclient.DolgalkValtozasAltalBefolyasoltSzamfejtek(m_DolgAlkRecord.Cache, m_DolgAlkRecord.Record);
                if (befolyasoltszfejt != null && befolyasoltszfejt.Count > 0)
                {
                    // Dates are joined with commas and no trailing comma: a separator is added
                    // only once vanmar is non-empty, so three payrolls give three yyyy.MM.dd dates
                    // separated by two commas.
                    string vanmar = string.Empty;
                    foreach (var item in befolyasoltszfejt)
                    {
                        if (vanmar != string.Empty)
                            vanmar += ",";
                        vanmar += item.fej_datum.ToString("yyyy.MM.dd");
                    }
                    // Only OK keeps jovahagyott true; Cancel, or closing the box, which an
                    // OKCancel MessageBox reports as Cancel, sends the save to CancelEdit.
                    jovahagyott = MessageBox.Show("A dolgozó alkalmazás mód adatokban Ön által végre hajtott módosítása befolyásolja"
                        + " a következő dátummal készült számfejtéseket:" + Environment.NewLine + vanmar
                        + Environment.NewLine + "Amennyiben letárolja a módosításokat kérem frissítse az időadatokat,"
                        + " majd számoltassa át a fenti számfejtéseket." + Environment.NewLine + "Biztos tárolja a módosítást?"
                        , "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
                }
            }
            // The weekly-hours check runs only when the payroll question was accepted or never
            // asked.
            if (jovahagyott)
            {
                // Asks only when the provider says the mode needs weekly hours, TeljesResz is 0
                // and Hetiora is below 36. Example: Hetiora 30 asks; Hetiora 36, or TeljesResz 1,
                // saves without asking.
                if (dbclient.AlkmodKellHetiora(m_DolgAlkRecord.AlkAzon) && m_DolgAlkRecord.TeljesResz == 0 && m_DolgAlkRecord.Hetiora < 36)
                {
                    jovahagyott = MessageBox.Show("Teljes munkaidős dolgozók esetén a heti munkaidő értéke legalább 36 óra kell legyen. " +
                        $"Biztosan tárolni szeretné {m_DolgAlkRecord.Hetiora} órával?", "Kérdés", MessageBoxButton.OKCancel,
                        MessageBoxImage.Question) == MessageBoxResult.OK;
                }
            }
            if (jovahagyott)
            {
                // EgyszeruJelleg is emptied for every mode other than "Z", so only "Z" records are
                // written with a value in it.
                if (m_DolgAlkRecord.AlkAzon != "Z")
                {
                    m_DolgAlkRecord.EgyszeruJelleg = string.Empty;
                }
                // The operation code is 0 for a new record and 1 for an existing one, the same
                // convention the later SzabMuv call uses; every dependent step below runs only
                // when this write succeeds.
                if (dbclient.DolgAlkMuv(m_DolgAlkRecord.Record, (short)(m_DolgAlkRecord.UjDolgAlk ? 0 : 1), ref hibaszoveg))
                {
                    // Ha folytatás jelölve volt, akkor a megelőző dolgalkot le kell zárni.
                    if (m_DolgAlkRecord.AlkFolytat)
                    {
                        // Assigning rather than combining means this result sets the baseline that
                        // later steps can only lower; the previous record id and the freshly
                        // written dolg_alk_id link the two records.
                        tarolhato = dbclient.DolgAlkModiAlkNemSzuntmeg(m_DolgAlkRecord.ElozoDolgAlkId, m_DolgAlkRecord.Record.dolg_alk_id);
                    }

                    // A számfejtések módosítási dátumának beállítása.
                    if (befolyasoltszfejt != null && befolyasoltszfejt.Count > 0)
                    {
                        // Each affected payroll is rewritten with operation 1; the loop stops at
                        // the first failed write, leaving the payrolls after it unmarked, and the
                        // first payroll in list order supplies ElsoModositandoIdoadatDatum.
                        foreach (var aSzfej in befolyasoltszfejt)
                        {
                            if (!m_ElsoModositandoIdoadatDatum.HasValue)
                            {
                                m_ElsoModositandoIdoadatDatum = aSzfej.fej_datum;
                            }
                            aSzfej.fej_hibasszamfejt = 4;   // Módosítva
                            if (!dbclient.SzfejMuv(aSzfej, 1, ref hibaszoveg))
                            {
                                tarolhato = false;
                                break;
                            }
                        }
                    }
                    // A szabadság adatok arányosítása
                    if (m_DolgAlkRecord.Cache.dolg_alk_kilep == null && m_DolgAlkRecord.Record.dolg_alk_kilep != null
                            && !prgvar.NemkellSzabadsagotLetrehozni.Contains(m_DolgAlkRecord.AlkAzon))
                    {
                        // Runs only when the exit date has just been filled (empty in Cache, set
                        // in Record) and the mode is not in prgvar.NemkellSzabadsagotLetrehozni;
                        // the interval object carries the record id and both dates for the dialog.
                        var szabadsagintervallum = new DolgAlkSzabadsag
                        {
                            DolgAlkId = m_DolgAlkRecord.DolgAlkId,
                            DolgAlkBelep = m_DolgAlkRecord.DolgAlkBelep,
                            DolgAlkKilep = m_DolgAlkRecord.DolgAlkKilep
                        };
                        // Amikor a kilépés dátuma nem üres, akkor a kilépés évére vonatkozóan kell a szabadság adatokat megjeleníteni.
                        short evszam = (short)((DateTime)m_DolgAlkRecord.DolgAlkKilep).Year;
                        // The year comes from the exit date, whose cast assumes DolgAlkKilep has a
                        // value; napid and napim are filled through ref and narrowed to short for
                        // FigyelembevettNapok and FizetesNelkuliNapok.
                        int napid = 0;
                        int napim = 0;
                        szabadsagintervallum.Szabadsagok = dbclient.DolgalkSzabadsagSzamol(m_DolgAlkRecord.DolgAlkId, evszam,
                            ref napid, ref napim, false);
                        szabadsagintervallum.FigyelembevettNapok = (short)napid;
                        szabadsagintervallum.FizetesNelkuliNapok = (short)napim;
                        // The dialog is modal and owned by the main window; KellMegsem is set to
                        // false before ShowDialog, and the save continues after it closes
                        // regardless of what the user did in it.
                        SzabadsagMutatPopup showszabadsag = new SzabadsagMutatPopup(dbclient, evszam, szabadsagintervallum);
                        showszabadsag.Owner = Application.Current.MainWindow;
                        showszabadsag.WindowTitle = "Szabadság adatok arányosítása";
                        showszabadsag.Szoveg = " Ha kilépteti a dolgozót a szabadság napokat arányosítani kell.Amennyiben a kilépést követő nappal új jogviszonyt hoz létre, amit összekapcsol a jelenlegi jogviszonnyal,"
                        + " az új jogviszony esetén a nem arányosítandó szabadságtípusokat ne rögzítse újra!  Az arányosítandó szabadságtípusokat a program automatikusan rögzíti.";
                        showszabadsag.KellMegsem = false;
                        showszabadsag.ShowDialog();
                        // The provider's delete for this record and the exit year runs after the
                        // dialog; a failure marks the save as failed but the remaining steps still
                        // run.
                        if (!dbclient.DeleteDolgozoAlkalmazasSzabadsagKilepUtanAdat(m_DolgAlkRecord.DolgAlkId, evszam, ref hibaszoveg))
                        {
                            tarolhato = false;
                        }
                    }
                    // A new record with mode "P" and an entry date gets a JogviszMin row starting
                    // on the entry date with tipus 0, inserted with operation 0.
                    if (m_DolgAlkRecord.UjDolgAlk && m_DolgAlkRecord.AlkAzon == "P" && m_DolgAlkRecord.DolgAlkBelep != null)
                    {
                        JogviszMin felvitelre = new JogviszMin
                        {
                            dolg_alk_id = m_DolgAlkRecord.DolgAlkId,
                            erv_kezd = (DateTime)m_DolgAlkRecord.DolgAlkBelep,
                            tipus = 0
                        };
                        if (!dbclient.JogviszminMuv(felvitelre, 0, ref hibaszoveg))
                        {
                            tarolhato = false;
                        }
                    }
                    // A szabadság rögzítése
                    if (m_DolgAlkRecord.UjDolgAlk && m_DolgAlkRecord.DolgAlkKilep == null && !prgvar.NemkellSzabadsagotLetrehozni.Contains(m_DolgAlkRecord.AlkAzon))
                    {
                        // Runs for a new record with no exit date whose mode is not excluded;
                        // entitlements are computed for the entry year with the same provider call
                        // as the exit branch.
                        var szabadsagintervallum = new DolgAlkSzabadsag
                        {
                            DolgAlkId = m_DolgAlkRecord.DolgAlkId,
                            DolgAlkBelep = m_DolgAlkRecord.DolgAlkBelep,
                            DolgAlkKilep = m_DolgAlkRecord.DolgAlkKilep
                        };
                        // The cast assumes a new record reaching this point has an entry date; an
                        // empty one would throw here.
                        short evszam = (short)((DateTime)m_DolgAlkRecord.DolgAlkBelep).Year;
                        int napid = 0;
                        int napim = 0;
                        szabadsagintervallum.Szabadsagok = dbclient.DolgalkSzabadsagSzamol(m_DolgAlkRecord.DolgAlkId, evszam,
                            ref napid, ref napim, false);
                        szabadsagintervallum.FigyelembevettNapok = (short)napid;
                        szabadsagintervallum.FizetesNelkuliNapok = (short)napim;
                        // Only rows whose recorded value differs from the prorated one are
                        // written, always with the prorated value. Example: Rogzitett 0 and
                        // Aranyos 12 writes 12 days; Rogzitett 12 and Aranyos 12 writes nothing.
                        foreach (var aSor in szabadsagintervallum.Szabadsagok)
                        {
                            if (aSor.Rogzitett != aSor.Aranyos)
                            {
                                Szab felvitelre = new Szab
                                {
                                    dolg_alk_id = szabadsagintervallum.DolgAlkId,
                                    ev = evszam,
                                    szabtip_azon = aSor.SzabtipKod,
                                    szab_nap = (short)aSor.Aranyos
                                };
                                // Whether the row already exists chooses update (1) over insert
                                // (0) for this record, year and type; a failed write marks the
                                // save as failed and the loop goes on with the next row.
                                bool update = dbclient.DolgSzabExists(szabadsagintervallum.DolgAlkId, evszam, aSor.SzabtipKod);
                                if (!dbclient.SzabMuv(felvitelre, update ? (short)1 : (short)0, ref hibaszoveg))
                                {
                                    tarolhato = false;
                                }
                            }
                        }
                        // The extra type "04" row is created only for a record that does not
                        // continue a previous one, and for the period prgvar.Aktidoszak_id rather
                        // than the entry year; a computed value of 0 writes nothing.
                        if (!m_DolgAlkRecord.AlkFolytat)
                        {
                            short ev1szab = dbclient.SzabadsagNapSzamol(m_DolgAlkRecord.DolgAlkId, prgvar.Aktidoszak_id, "04");
                            if (ev1szab != 0)
                            {
                                Szab ev1szabadsag = new Szab
                                {
                                    dolg_alk_id = m_DolgAlkRecord.DolgAlkId,
                                    ev = prgvar.Aktidoszak_id,
                                    szabtip_azon = "04",
                                    szab_nap = ev1szab
                                };
                                // This insert uses operation 0 without the existence check used
                                // for the rows above.
                                if (!dbclient.SzabMuv(ev1szabadsag, 0, ref hibaszoveg))
                                {
                                    tarolhato = false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A failed record write skips every dependent step and goes straight to the
                    // error message.
                    tarolhato = false;
                }
                // Only full success ends the edit; after any failure the record stays in edit mode
                // and the message shows whatever text the provider calls wrote into hibaszoveg.
                if (tarolhato)
                {
                    MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    m_DolgAlkRecord.EndEdit();
                }
                else
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibaszoveg,
                        "Hiba", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
            else
            {
                // A declined question discards the edit instead of leaving it open.
                m_DolgAlkRecord.CancelEdit();
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // The cancel button rolls back the edit with no question and no database call.
            m_DolgAlkRecord.CancelEdit();
        }

        bool m_AlkmodPopupVisible = false;
        public bool AlkmodPopupVisible
        {
            get
            {
                return m_AlkmodPopupVisible;
            }
            set
            {
                // The setter ignores unchanged values, so OsszesPopupLetilt raises notifications
                // only for popups that were actually open.
                if (m_AlkmodPopupVisible == value) return;
                m_AlkmodPopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("AlkmodPopupVisible"));
            }
        }
        /// <summary>
        /// Created in the constructor, hosted in stAlkmod, and set to null in Dispose after its
        /// grid handler is removed.
        /// </summary>
        wind_alkmod alkmodwind = null;

        private void AlkmodListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click in the grid takes the row it made current.
            AlkmodVisszaAd();
        }

        /// <summary>
        /// Closes every other popup first, so at most one lookup is open, then filters the list by
        /// the record's current mode name and opens it.
        /// </summary>
        private void tbAlkmod_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            alkmodwind.Keresett = m_DolgAlkRecord.AlkMegnev;
            AlkmodPopupVisible = true;
        }

        /// <summary>
        /// Reads the search text from AlkMegnev on the record rather than from the TextBox; the
        /// null check covers events raised before the constructor has created alkmodwind.
        /// </summary>
        private void tbAlkmod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (alkmodwind != null)
            {
                alkmodwind.Keresett = m_DolgAlkRecord.AlkMegnev;
            }
        }

        /// <summary>
        /// Return and Tab pick the current row only when some text has been typed; the key is not
        /// marked handled, so Tab still moves focus afterwards.
        /// </summary>
        private void tbAlkmod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.AlkMegnev)) AlkmodVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    AlkmodPopupVisible = false;
                }
            }
        }

        private void btnPopupAK_Click(object sender, RoutedEventArgs e)
        {
            AlkmodVisszaAd();
        }

        private void btnPopupAC_Click(object sender, RoutedEventArgs e)
        {
            // Closes the popup without touching the record.
            AlkmodPopupVisible = false;
        }

        /// <summary>
        /// Copies the AlkKar of the lookup's current row into AlkAzon and closes the popup; with no
        /// list or no current row nothing changes and the popup stays open.
        /// </summary>
        private void AlkmodVisszaAd()
        {
            if (alkmodwind.Records != null)
            {
                if (alkmodwind.Records.CurrentItem != null)
                {
                    m_DolgAlkRecord.AlkAzon = ((EditableAlkmodRecord)alkmodwind.Records.CurrentItem).AlkKar;
                    AlkmodPopupVisible = false;
                }
            }
        }


        bool m_SzervPopupVisible = false;
        public bool SzervPopupVisible
        {
            get
            {
                return m_SzervPopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_SzervPopupVisible == value) return;
                m_SzervPopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("SzervPopupVisible"));
            }
        }
        /// <summary>
        /// Created in the constructor, hosted in stSzerv and released in Dispose.
        /// </summary>
        wind_szerv szervwind = null;

        /// <summary>
        /// Copies the SzervKod of the current row into the record and closes the popup; without a
        /// current row the popup stays open.
        /// </summary>
        private void SzervVisszaAd()
        {
            if (szervwind.SzRecords != null)
            {
                if (szervwind.SzRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.SzervKod = ((EditableSzervRecord)szervwind.SzRecords.CurrentItem).SzervKod;
                    SzervPopupVisible = false;
                }
            }
        }



        private void SzervListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SzervVisszaAd();
        }

        /// <summary>
        /// Closes the other popups, filters by the record's SzervNev and opens the Szerv popup.
        /// </summary>
        private void tbSzerv_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            szervwind.Keresett = m_DolgAlkRecord.SzervNev;
            SzervPopupVisible = true;
        }

        /// <summary>
        /// Keeps the search text in step with SzervNev on the record while the user types; null
        /// before the constructor has built the lookup.
        /// </summary>
        private void tbSzerv_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (szervwind != null)
            {
                szervwind.Keresett = m_DolgAlkRecord.SzervNev;
            }
        }

        /// <summary>
        /// Return or Tab with non-blank text takes the current row; blank text leaves the record
        /// and popup as they are, and Escape only closes the popup.
        /// </summary>
        private void tbSzerv_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.SzervNev)) SzervVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    SzervPopupVisible = false;
                }
            }
        }

        private void btnPopupSzK_Click(object sender, RoutedEventArgs e)
        {
            SzervVisszaAd();
        }

        private void btnPopupSzC_Click(object sender, RoutedEventArgs e)
        {
            SzervPopupVisible = false;
        }

        bool m_KilepPopupVisible = false;
        public bool KilepPopupVisible
        {
            get
            {
                return m_KilepPopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_KilepPopupVisible == value) return;
                m_KilepPopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("KilepPopupVisible"));
            }
        }
        /// <summary>
        /// Created in the constructor, hosted in stKilep and released in Dispose.
        /// </summary>
        wind_kilep kilepwind = null;

        /// <summary>
        /// Closes the other popups, filters by the record's KilepNev and opens the Kilep popup.
        /// </summary>
        private void tbKilepMod_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            kilepwind.Keresett = m_DolgAlkRecord.KilepNev;
            KilepPopupVisible = true;
        }

        /// <summary>
        /// Keeps the search text in step with KilepNev on the record while the user types.
        /// </summary>
        private void tbKilepMod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (kilepwind != null)
            {
                kilepwind.Keresett = m_DolgAlkRecord.KilepNev;
            }
        }

        /// <summary>
        /// Return or Tab with non-blank text takes the current row; the key still proceeds, and
        /// Escape closes the popup.
        /// </summary>
        private void tbKilepMod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.KilepNev)) KilepVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    KilepPopupVisible = false;
                }
            }
        }

        private void btnPopupKK_Click(object sender, RoutedEventArgs e)
        {
            KilepVisszaAd();
        }

        private void btnPopupKC_Click(object sender, RoutedEventArgs e)
        {
            KilepPopupVisible = false;
        }

        private void KilepListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            KilepVisszaAd();
        }

        /// <summary>
        /// Copies the KilepKod of the current row into the record and closes the popup; without a
        /// current row nothing changes.
        /// </summary>
        private void KilepVisszaAd()
        {
            if (kilepwind.KilepRecords != null)
            {
                if (kilepwind.KilepRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.KilepKod = ((EditableKilepRecord)kilepwind.KilepRecords.CurrentItem).KilepKod;
                    KilepPopupVisible = false;
                }
            }
        }


        bool m_FeorPopupVisible = false;
        public bool FeorPopupVisible
        {
            get
            {
                return m_FeorPopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_FeorPopupVisible == value) return;
                m_FeorPopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("FeorPopupVisible"));
            }
        }
        /// <summary>
        /// Built with 0 as its second argument; the instance built with 1 is feor93wind.
        /// </summary>
        wind_feor feorwind = null;

        /// <summary>
        /// Copies the FeorKod of the current row into the record's FeorKod and closes the popup;
        /// without a current row nothing changes.
        /// </summary>
        private void FeorVisszaAd()
        {
            if (feorwind.FeorRecords != null)
            {
                if (feorwind.FeorRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.FeorKod = ((EditableFeorRecord)feorwind.FeorRecords.CurrentItem).FeorKod;
                    FeorPopupVisible = false;
                }
            }
        }



        private void FeorListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FeorVisszaAd();
        }

        /// <summary>
        /// The code box sets Sorrend to 1 and searches by the record's FeorKod; the name box below
        /// uses Sorrend 0, so the same lookup switches setting with the box that has focus.
        /// </summary>
        private void tbFeor_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            feorwind.Sorrend = 1;
            feorwind.Keresett = m_DolgAlkRecord.FeorKod;
            FeorPopupVisible = true;
        }

        /// <summary>
        /// Typing a code refreshes the search from the record's FeorKod.
        /// </summary>
        private void tbFeor_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (feorwind != null)
            {
                feorwind.Keresett = m_DolgAlkRecord.FeorKod;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank code takes the current row; the key is not marked
        /// handled.
        /// </summary>
        private void tbFeor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.FeorKod)) FeorVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    FeorPopupVisible = false;
                }
            }
        }

        private void btnPopupFK_Click(object sender, RoutedEventArgs e)
        {
            FeorVisszaAd();
        }

        private void btnPopupFC_Click(object sender, RoutedEventArgs e)
        {
            FeorPopupVisible = false;
        }

        /// <summary>
        /// Unlike the code box, focusing the name box only switches Sorrend to 0 and keeps whatever
        /// search text the lookup already holds.
        /// </summary>
        private void tbFeorNev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            feorwind.Sorrend = 0;
            FeorPopupVisible = true;
        }

        /// <summary>
        /// Typing a name replaces the search text with the record's FeorNev.
        /// </summary>
        private void tbFeorNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (feorwind != null)
            {
                feorwind.Keresett = m_DolgAlkRecord.FeorNev;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank name takes the current row, the same as from the code
        /// box.
        /// </summary>
        private void tbFeorNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.FeorNev)) FeorVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    FeorPopupVisible = false;
                }
            }
        }


        bool m_Feor93PopupVisible = false;
        public bool Feor93PopupVisible
        {
            get
            {
                return m_Feor93PopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_Feor93PopupVisible == value) return;
                m_Feor93PopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Feor93PopupVisible"));
            }
        }
        /// <summary>
        /// Second wind_feor instance, built with 1; its selection goes to Feor93Kod instead of
        /// FeorKod.
        /// </summary>
        wind_feor feor93wind = null;

        /// <summary>
        /// Copies the FeorKod of the current row into the record's Feor93Kod and closes the popup;
        /// without a current row nothing changes.
        /// </summary>
        private void Feor93VisszaAd()
        {
            if (feor93wind.FeorRecords != null)
            {
                if (feor93wind.FeorRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.Feor93Kod = ((EditableFeorRecord)feor93wind.FeorRecords.CurrentItem).FeorKod;
                    Feor93PopupVisible = false;
                }
            }
        }



        private void Feor93ListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Feor93VisszaAd();
        }

        /// <summary>
        /// The code box sets Sorrend to 1 and searches by Feor93Kod.
        /// </summary>
        private void tbFeor93_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            feor93wind.Sorrend = 1;
            feor93wind.Keresett = m_DolgAlkRecord.Feor93Kod;
            Feor93PopupVisible = true;
        }

        /// <summary>
        /// Typing a code refreshes the search from Feor93Kod.
        /// </summary>
        private void tbFeor93_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (feor93wind != null)
            {
                feor93wind.Keresett = m_DolgAlkRecord.Feor93Kod;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank code takes the current row; Escape closes the popup.
        /// </summary>
        private void tbFeor93_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.Feor93Kod)) Feor93VisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    Feor93PopupVisible = false;
                }
            }
        }

        private void btnPopupFK93_Click(object sender, RoutedEventArgs e)
        {
            Feor93VisszaAd();
        }

        private void btnPopupFC93_Click(object sender, RoutedEventArgs e)
        {
            Feor93PopupVisible = false;
        }

        /// <summary>
        /// The name box switches Sorrend to 0 and keeps the current search text.
        /// </summary>
        private void tbFeor93Nev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            feor93wind.Sorrend = 0;
            Feor93PopupVisible = true;
        }

        /// <summary>
        /// Typing a name replaces the search text with Feor93Nev.
        /// </summary>
        private void tbFeor93Nev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (feor93wind != null)
            {
                feor93wind.Keresett = m_DolgAlkRecord.Feor93Nev;
            }
        }

        private void tbFeor93Nev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.Feor93Nev)) Feor93VisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    Feor93PopupVisible = false;
                }
            }
        }


        bool m_SzakmaPopupVisible = false;
        public bool SzakmaPopupVisible
        {
            get
            {
                return m_SzakmaPopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_SzakmaPopupVisible == value) return;
                m_SzakmaPopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("SzakmaPopupVisible"));
            }
        }
        /// <summary>
        /// Built with 0; szakma25wind is the instance built with 1.
        /// </summary>
        wind_szakmakod szakmawind = null;

        /// <summary>
        /// Copies the SzakmaKod of the current row into the record's SzakmaKod and closes the
        /// popup; without a current row nothing changes.
        /// </summary>
        private void SzakmaVisszaAd()
        {
            if (szakmawind.SzakmakodRecords != null)
            {
                if (szakmawind.SzakmakodRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.SzakmaKod = ((EditableSzakmakodRecord)szakmawind.SzakmakodRecords.CurrentItem).SzakmaKod;
                    SzakmaPopupVisible = false;
                }
            }
        }


        /// <summary>
        /// The code box sets Sorrend to 1 and searches by SzakmaKod.
        /// </summary>
        private void tbSzakmaKod_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            szakmawind.Sorrend = 1;
            szakmawind.Keresett = m_DolgAlkRecord.SzakmaKod;
            SzakmaPopupVisible = true;
        }

        private void tbSzakmaKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (szakmawind != null)
            {
                szakmawind.Keresett = m_DolgAlkRecord.SzakmaKod;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank code takes the current row; Escape closes the popup.
        /// </summary>
        private void tbSzakmaKod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.SzakmaKod)) SzakmaVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    SzakmaPopupVisible = false;
                }
            }
        }

        private void btnPopupSzakK_Click(object sender, RoutedEventArgs e)
        {
            SzakmaVisszaAd();
        }

        private void btnPopupSzakC_Click(object sender, RoutedEventArgs e)
        {
            SzakmaPopupVisible = false;
        }

        /// <summary>
        /// The name box switches Sorrend to 0 and keeps the current search text.
        /// </summary>
        private void tbSzakmaNev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            szakmawind.Sorrend = 0;
            SzakmaPopupVisible = true;
        }

        /// <summary>
        /// Typing a name replaces the search text with SzakmaNev.
        /// </summary>
        private void tbSzakmaNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (szakmawind != null)
            {
                szakmawind.Keresett = m_DolgAlkRecord.SzakmaNev;
            }
        }

        private void tbSzakmaNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.SzakmaNev)) SzakmaVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    SzakmaPopupVisible = false;
                }
            }
        }

        /// <summary>
        /// Double-click in the Szakma grid takes the row it made current.
        /// </summary>
        private void SzakmakodListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SzakmaVisszaAd();
        }

        bool m_Szakma25PopupVisible = false;
        public bool Szakma25PopupVisible
        {
            get
            {
                return m_Szakma25PopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_Szakma25PopupVisible == value) return;
                m_Szakma25PopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Szakma25PopupVisible"));
            }
        }
        /// <summary>
        /// Second wind_szakmakod instance, built with 1; its selection goes to SzakmaKod25.
        /// </summary>
        wind_szakmakod szakma25wind = null;

        /// <summary>
        /// Copies the SzakmaKod of the current row into the record's SzakmaKod25 and closes the
        /// popup; without a current row nothing changes.
        /// </summary>
        private void Szakma25VisszaAd()
        {
            if (szakma25wind.SzakmakodRecords != null)
            {
                if (szakma25wind.SzakmakodRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.SzakmaKod25 = ((EditableSzakmakodRecord)szakma25wind.SzakmakodRecords.CurrentItem).SzakmaKod;
                    Szakma25PopupVisible = false;
                }
            }
        }


        /// <summary>
        /// The code box sets Sorrend to 1 and searches by SzakmaKod25.
        /// </summary>
        private void tbSzakmaKod25_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            szakma25wind.Sorrend = 1;
            szakma25wind.Keresett = m_DolgAlkRecord.SzakmaKod25;
            Szakma25PopupVisible = true;
        }

        private void tbSzakmaKod25_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (szakma25wind != null)
            {
                szakma25wind.Keresett = m_DolgAlkRecord.SzakmaKod25;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank code takes the current row; Escape closes the popup.
        /// </summary>
        private void tbSzakmaKod25_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.SzakmaKod25)) Szakma25VisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    Szakma25PopupVisible = false;
                }
            }
        }

        private void btnPopupSzakK25_Click(object sender, RoutedEventArgs e)
        {
            Szakma25VisszaAd();
        }

        private void btnPopupSzakC25_Click(object sender, RoutedEventArgs e)
        {
            Szakma25PopupVisible = false;
        }

        /// <summary>
        /// The name box switches Sorrend to 0 and keeps the current search text.
        /// </summary>
        private void tbSzakmaNev25_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            szakma25wind.Sorrend = 0;
            Szakma25PopupVisible = true;
        }

        /// <summary>
        /// Typing a name replaces the search text with SzakmaNev25.
        /// </summary>
        private void tbSzakmaNev25_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (szakma25wind != null)
            {
                szakma25wind.Keresett = m_DolgAlkRecord.SzakmaNev25;
            }
        }

        private void tbSzakmaNev25_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.SzakmaNev25)) Szakma25VisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    Szakma25PopupVisible = false;
                }
            }
        }


        private void Szakmakod25ListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Szakma25VisszaAd();
        }


        bool m_TeaorPopupVisible = false;
        public bool TeaorPopupVisible
        {
            get
            {
                return m_TeaorPopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_TeaorPopupVisible == value) return;
                m_TeaorPopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("TeaorPopupVisible"));
            }
        }
        /// <summary>
        /// Built with 0; teaor25wind is the instance built with 1.
        /// </summary>
        wind_teaor teaorwind = null;

        /// <summary>
        /// Copies the TeaorKod of the current row into the record's TeaorKod and closes the popup;
        /// without a current row nothing changes.
        /// </summary>
        private void TeaorVisszaAd()
        {
            if (teaorwind.TeaorRecords != null)
            {
                if (teaorwind.TeaorRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.TeaorKod = ((EditableTeaorRecord)teaorwind.TeaorRecords.CurrentItem).TeaorKod;
                    TeaorPopupVisible = false;
                }
            }
        }


        private void TeaorListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TeaorVisszaAd();
        }

        /// <summary>
        /// The code box sets Sorrend to 1 and searches by TeaorKod.
        /// </summary>
        private void tbTeaorKod_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            teaorwind.Sorrend = 1;
            teaorwind.Keresett = m_DolgAlkRecord.TeaorKod;
            TeaorPopupVisible = true;
        }

        private void tbTeaorKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (teaorwind != null)
            {
                teaorwind.Keresett = m_DolgAlkRecord.TeaorKod;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank code takes the current row; Escape closes the popup.
        /// </summary>
        private void tbTeaorKod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.TeaorKod)) TeaorVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    TeaorPopupVisible = false;
                }
            }
        }

        private void btnPopupTK_Click(object sender, RoutedEventArgs e)
        {
            TeaorVisszaAd();
        }

        private void btnPopupTC_Click(object sender, RoutedEventArgs e)
        {
            TeaorPopupVisible = false;
        }

        /// <summary>
        /// The name box switches Sorrend to 0 and keeps the current search text.
        /// </summary>
        private void tbTeaorNev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            teaorwind.Sorrend = 0;
            TeaorPopupVisible = true;
        }

        /// <summary>
        /// Typing a name replaces the search text with TeaorNev.
        /// </summary>
        private void tbTeaorNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (teaorwind != null)
            {
                teaorwind.Keresett = m_DolgAlkRecord.TeaorNev;
            }
        }

        private void tbTeaorNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.TeaorNev)) TeaorVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    TeaorPopupVisible = false;
                }
            }
        }

        bool m_Teaor25PopupVisible = false;
        public bool Teaor25PopupVisible
        {
            get
            {
                return m_Teaor25PopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_Teaor25PopupVisible == value) return;
                m_Teaor25PopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Teaor25PopupVisible"));
            }
        }
        /// <summary>
        /// Second wind_teaor instance, built with 1; its selection goes to TeaorKod25.
        /// </summary>
        wind_teaor teaor25wind = null;

        /// <summary>
        /// Copies the TeaorKod of the current row into the record's TeaorKod25 and closes the
        /// popup; without a current row nothing changes.
        /// </summary>
        private void Teaor25VisszaAd()
        {
            if (teaor25wind.TeaorRecords != null)
            {
                if (teaor25wind.TeaorRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.TeaorKod25 = ((EditableTeaorRecord)teaor25wind.TeaorRecords.CurrentItem).TeaorKod;
                    Teaor25PopupVisible = false;
                }
            }
        }

        private void Teaor25ListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Teaor25VisszaAd();
        }

        /// <summary>
        /// The code box sets Sorrend to 1 and searches by TeaorKod25.
        /// </summary>
        private void tbTeaorKod25_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            teaor25wind.Sorrend = 1;
            teaor25wind.Keresett = m_DolgAlkRecord.TeaorKod25;
            Teaor25PopupVisible = true;
        }

        private void tbTeaorKod25_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (teaor25wind != null)
            {
                teaor25wind.Keresett = m_DolgAlkRecord.TeaorKod25;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank code takes the current row; Escape closes the popup.
        /// </summary>
        private void tbTeaorKod25_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.TeaorKod25)) Teaor25VisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    Teaor25PopupVisible = false;
                }
            }
        }

        private void btnPopupTK25_Click(object sender, RoutedEventArgs e)
        {
            Teaor25VisszaAd();
        }

        private void btnPopupTC25_Click(object sender, RoutedEventArgs e)
        {
            Teaor25PopupVisible = false;
        }

        /// <summary>
        /// The name box switches Sorrend to 0 and keeps the current search text.
        /// </summary>
        private void tbTeaorNev25_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            teaor25wind.Sorrend = 0;
            Teaor25PopupVisible = true;
        }

        /// <summary>
        /// Typing a name replaces the search text with TeaorNev25.
        /// </summary>
        private void tbTeaorNev25_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (teaor25wind != null)
            {
                teaor25wind.Keresett = m_DolgAlkRecord.TeaorNev25;
            }
        }

        private void tbTeaorNev25_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.TeaorNev25)) Teaor25VisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    Teaor25PopupVisible = false;
                }
            }
        }

        bool m_AlkminPopupVisible = false;
        public bool AlkminPopupVisible
        {
            get
            {
                return m_AlkminPopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_AlkminPopupVisible == value) return;
                m_AlkminPopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("AlkminPopupVisible"));
            }
        }
        /// <summary>
        /// Created in the constructor, hosted in stAlkmin and released in Dispose.
        /// </summary>
        wind_alkmin alkminwind = null;

        /// <summary>
        /// Copies the AlkminKod of the current row into the record and closes the popup; without a
        /// current row nothing changes.
        /// </summary>
        private void AlkminVisszaAd()
        {
            if (alkminwind.AlkminRecords != null)
            {
                if (alkminwind.AlkminRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.AlkminKod = ((EditableAlkminRecord)alkminwind.AlkminRecords.CurrentItem).AlkminKod;
                    AlkminPopupVisible = false;
                }
            }
        }



        private void AlkminListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AlkminVisszaAd();
        }

        /// <summary>
        /// The code box sets Sorrend to 1 and searches by AlkminKod.
        /// </summary>
        private void tbAlkminKod_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            alkminwind.Sorrend = 1;
            alkminwind.Keresett = m_DolgAlkRecord.AlkminKod;
            AlkminPopupVisible = true;
        }

        private void tbAlkminKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (alkminwind != null)
            {
                alkminwind.Keresett = m_DolgAlkRecord.AlkminKod;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank code takes the current row; Escape closes the popup.
        /// </summary>
        private void tbAlkminKod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.AlkminKod)) AlkminVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    AlkminPopupVisible = false;
                }
            }
        }

        private void btnPopupAlkminK_Click(object sender, RoutedEventArgs e)
        {
            AlkminVisszaAd();
        }

        private void btnPopupAlkminC_Click(object sender, RoutedEventArgs e)
        {
            AlkminPopupVisible = false;
        }

        /// <summary>
        /// The name box switches Sorrend to 0 and keeps the current search text.
        /// </summary>
        private void tbAlkminNev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            alkminwind.Sorrend = 0;
            AlkminPopupVisible = true;
        }

        /// <summary>
        /// Typing a name replaces the search text with AlkminNev.
        /// </summary>
        private void tbAlkminNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (alkminwind != null)
            {
                alkminwind.Keresett = m_DolgAlkRecord.AlkminNev;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank name takes the current row; the key still proceeds to its
        /// default action.
        /// </summary>
        private void tbAlkminNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.AlkminNev)) AlkminVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    AlkminPopupVisible = false;
                }
            }
        }

        bool m_BjogviszPopupVisible = false;
        public bool BjogviszPopupVisible
        {
            get
            {
                return m_BjogviszPopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_BjogviszPopupVisible == value) return;
                m_BjogviszPopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("BjogviszPopupVisible"));
            }
        }
        /// <summary>
        /// Created in the constructor, hosted in stBjogvisz and released in Dispose.
        /// </summary>
        wind_bjogvisz bjogviszwind = null;

        /// <summary>
        /// Copies the BjogviszKod of the current row into the record and closes the popup; without
        /// a current row nothing changes.
        /// </summary>
        private void BjogviszVisszaAd()
        {
            if (bjogviszwind.BjogviszRecords != null)
            {
                if (bjogviszwind.BjogviszRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.BjogviszKod = ((EditableBjogviszRecord)bjogviszwind.BjogviszRecords.CurrentItem).BjogviszKod;
                    BjogviszPopupVisible = false;
                }
            }
        }

        private void BjogviszListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            BjogviszVisszaAd();
        }

        /// <summary>
        /// The code box sets Sorrend to 1 and searches by BjogviszKod.
        /// </summary>
        private void tbBjogviszKod_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            bjogviszwind.Sorrend = 1;
            bjogviszwind.Keresett = m_DolgAlkRecord.BjogviszKod;
            BjogviszPopupVisible = true;
        }

        private void tbBjogviszKod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (bjogviszwind != null)
            {
                bjogviszwind.Keresett = m_DolgAlkRecord.BjogviszKod;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank code takes the current row; Escape closes the popup.
        /// </summary>
        private void tbBjogviszKod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.BjogviszKod)) BjogviszVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    BjogviszPopupVisible = false;
                }
            }
        }

        private void btnPopupBK_Click(object sender, RoutedEventArgs e)
        {
            BjogviszVisszaAd();
        }

        private void btnPopupBC_Click(object sender, RoutedEventArgs e)
        {
            BjogviszPopupVisible = false;
        }

        /// <summary>
        /// The name box switches Sorrend to 0 and keeps the current search text.
        /// </summary>
        private void tbBjogviszNev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            bjogviszwind.Sorrend = 0;
            BjogviszPopupVisible = true;
        }

        /// <summary>
        /// Typing a name replaces the search text with BjogviszNev.
        /// </summary>
        private void tbBjogviszNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (bjogviszwind != null)
            {
                bjogviszwind.Keresett = m_DolgAlkRecord.BjogviszNev;
            }
        }

        /// <summary>
        /// Return or Tab with a non-blank name takes the current row; Escape closes the popup.
        /// </summary>
        private void tbBjogviszNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.BjogviszNev)) BjogviszVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    BjogviszPopupVisible = false;
                }
            }
        }

        bool m_BerezPopupVisible = false;
        public bool BerezPopupVisible
        {
            get
            {
                return m_BerezPopupVisible;
            }
            set
            {
                // Skips unchanged values so only a real open or close is announced.
                if (m_BerezPopupVisible == value) return;
                m_BerezPopupVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("BerezPopupVisible"));
            }
        }
        /// <summary>
        /// Created in the constructor, hosted in stBerez and released in Dispose; like the mode,
        /// Szerv and Kilep lookups it has a single box and no Sorrend switch.
        /// </summary>
        wind_berez berezwind = null;

        /// <summary>
        /// Closes the other popups, filters by the record's BerezNev and opens the Berez popup.
        /// </summary>
        private void tbBerez_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            berezwind.Keresett = m_DolgAlkRecord.BerezNev;
            BerezPopupVisible = true;
        }

        /// <summary>
        /// Keeps the search text in step with BerezNev on the record while the user types.
        /// </summary>
        private void tbBerez_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (berezwind != null)
            {
                berezwind.Keresett = m_DolgAlkRecord.BerezNev;
            }
        }

        /// <summary>
        /// Return or Tab with non-blank text takes the current row; Escape closes the popup.
        /// </summary>
        private void tbBerez_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A return meghívja a keresés gombot
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.BerezNev)) BerezVisszaAd();
            }
            else
            {
                // Az Escape a popupot bezárja
                if (Key.Escape == e.Key)
                {
                    BerezPopupVisible = false;
                }
            }
        }

        private void btnPopupBerK_Click(object sender, RoutedEventArgs e)
        {
            BerezVisszaAd();
        }

        private void btnPopupBerC_Click(object sender, RoutedEventArgs e)
        {
            BerezPopupVisible = false;
        }

        private void BerezListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            BerezVisszaAd();
        }

        /// <summary>
        /// Copies the BerezKod of the current row into the record and closes the popup; without a
        /// current row nothing changes.
        /// </summary>
        private void BerezVisszaAd()
        {
            if (berezwind.BerezRecords != null)
            {
                if (berezwind.BerezRecords.CurrentItem != null)
                {
                    m_DolgAlkRecord.BerezKod = ((EditableBerezRecord)berezwind.BerezRecords.CurrentItem).BerezKod;
                    BerezPopupVisible = false;
                }
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Set at the end of Dispose(bool) so a second call returns at once instead of
        /// dereferencing fields already set to null.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Standard dispose entry point: does the cleanup, then tells the runtime no finalizer call
        /// is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleanup runs the same way whether disposing is true or false, because all of it is
        /// handler detachment and field clearing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {

            }
            // Each window handler is removed from the same cached window it was added to; a null
            // window had nothing attached.
            if (wa != null)
            {
                wa.LocationChanged -= wa_LocationChanged;
                wa.SizeChanged -= wa_SizeChanged;
            }
            if (wsz != null)
            {
                wsz.LocationChanged -= wsz_LocationChanged;
                wsz.SizeChanged -= wsz_SizeChanged;
            }
            if (wk != null)
            {
                wk.LocationChanged -= wk_LocationChanged;
                wk.SizeChanged -= wk_SizeChanged;
            }
            if (wf != null)
            {
                wf.LocationChanged -= wf_LocationChanged;
                wf.SizeChanged -= wf_SizeChanged;
            }
            if (wf93 != null)
            {
                wf93.LocationChanged -= wf93_LocationChanged;
                wf93.SizeChanged -= wf93_SizeChanged;
            }
            if (wsza != null)
            {
                wsza.LocationChanged -= wsza_LocationChanged;
                wsza.SizeChanged -= wsza_SizeChanged;
            }
            if (wsza25 != null)
            {
                wsza25.LocationChanged -= wsza25_LocationChanged;
                wsza25.SizeChanged -= wsza25_SizeChanged;
            }
            if (wt != null)
            {
                wt.LocationChanged -= wt_LocationChanged;
                wt.SizeChanged -= wt_SizeChanged;
            }
            if (wt25 != null)
            {
                wt25.LocationChanged -= wt25_LocationChanged;
                wt25.SizeChanged -= wt25_SizeChanged;
            }
            if (walkm != null)
            {
                walkm.LocationChanged -= walkm_LocationChanged;
                walkm.SizeChanged -= walkm_SizeChanged;
            }
            if (wbj != null)
            {
                wbj.LocationChanged -= wbj_LocationChanged;
                wbj.SizeChanged -= wbj_SizeChanged;
            }
            if (wber != null)
            {
                wber.LocationChanged -= wber_LocationChanged;
                wber.SizeChanged -= wber_SizeChanged;
            }
            // Grid handlers must be removed before the lookup fields are set to null below, since
            // each removal dereferences its lookup.
            alkmodwind.AlkmodListDataGrid.MouseDoubleClick -= AlkmodListDataGrid_MouseDoubleClick;
            szervwind.SzervListDataGrid.MouseDoubleClick -= SzervListDataGrid_MouseDoubleClick;
            kilepwind.KilepListDataGrid.MouseDoubleClick -= KilepListDataGrid_MouseDoubleClick;
            feorwind.FeorListDataGrid.MouseDoubleClick -= FeorListDataGrid_MouseDoubleClick;
            feor93wind.FeorListDataGrid.MouseDoubleClick -= Feor93ListDataGrid_MouseDoubleClick;
            szakmawind.SzakmakodListDataGrid.MouseDoubleClick -= SzakmakodListDataGrid_MouseDoubleClick;
            teaorwind.TeaorListDataGrid.MouseDoubleClick -= TeaorListDataGrid_MouseDoubleClick;
            szakma25wind.SzakmakodListDataGrid.MouseDoubleClick -= Szakmakod25ListDataGrid_MouseDoubleClick;
            teaor25wind.TeaorListDataGrid.MouseDoubleClick -= Teaor25ListDataGrid_MouseDoubleClick;
            alkminwind.AlkminListDataGrid.MouseDoubleClick -= AlkminListDataGrid_MouseDoubleClick;
            bjogviszwind.BjogviszListDataGrid.MouseDoubleClick -= BjogviszListDataGrid_MouseDoubleClick;
            berezwind.BerezListDataGrid.MouseDoubleClick -= BerezListDataGrid_MouseDoubleClick;
            // The list is emptied and dropped, so VanFolytathatoDolgAlk reads false from here on.
            m_FolytathatoDolgalkok.Clear();
            m_FolytathatoDolgalkok = null;
            alkmodwind = null;
            szervwind = null;
            kilepwind = null;
            feorwind = null;
            feor93wind = null;
            szakmawind = null;
            teaorwind = null;
            szakma25wind = null;
            teaor25wind = null;
            alkminwind = null;
            bjogviszwind = null;
            berezwind = null;

            // Emptying the host panels takes the lookup controls out of this control's visual
            // tree.
            stAlkmod.Children.Clear();
            stSzerv.Children.Clear();
            stKilep.Children.Clear();
            stFeor.Children.Clear();
            stSzakma.Children.Clear();
            stTeoar.Children.Clear();
            stSzakma25.Children.Clear();
            stTeoar25.Children.Clear();
            stAlkmin.Children.Clear();
            stBjogvisz.Children.Clear();
            stBerez.Children.Clear();
            // Any handler still running after this point would find no record.
            m_DolgAlkRecord = null;
            // Dropping every PropertyChanged subscriber means any later property change notifies
            // nobody.
            PropertyChanged = null;
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;
            // Detaching from Application.Current removes the last reference the application-wide
            // event holds to this control.
            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised by every notifying setter, by Validation_Error and by the constructor; Dispose
        /// sets it to null.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
