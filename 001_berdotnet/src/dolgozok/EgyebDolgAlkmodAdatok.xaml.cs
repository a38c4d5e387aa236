/*
 * Hosts the editing form for one EditableDolgAlkRecord together with two lookup popups, each
 * wrapping an embedded list control (wind_alkmod and wind_szerv) built on the same
 * berdataprovider. The control is its own DataContext and raises PropertyChanged for the flags the
 * XAML binds to: popup visibility, focus requests and whether saving is allowed. Typing in a
 * lookup TextBox passes the record's text to that list's Keresett; double-click, Return/Tab or the
 * OK button copies the list's current item key into the record and closes the popup. Saving ends
 * the edit only on success, and Dispose detaches the window, grid and application handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace berdotnet.dolgozok
{
    public partial class EgyebDolgAlkmodAdatok : UserControl, INotifyPropertyChanged, IDisposable
    {

        public event PropertyChangedEventHandler PropertyChanged;
        private EditableDolgAlkRecord m_DolgAlkRecord;
        /// <summary>
        /// Windows hosting tbAlkmod and tbSzerv, captured once in the Loaded handler and kept so
        /// Dispose can unsubscribe from the same instances; both may be the same window.
        /// </summary>
        Window wa, wsz;


        /// <summary>
        /// Filled only in edit mode when ElozoDolgAlkId is 0; set to null by Dispose, which is why
        /// VanFolytathatoDolgAlk checks for null.
        /// </summary>
        private List<EditableDolgAlkRecord> m_FolytathatoDolgalkok = null;

        /// <summary>
        /// Net number of validation errors reported through Validation_Error; Tarolhat requires it
        /// to be zero.
        /// </summary>
        private int m_ErrorCount = 0;

        private berdataprovider dbclient = null;

        /// <summary>
        /// Backing fields for the IsXFocused properties, whose setters always raise a change
        /// notification.
        /// </summary>
        private bool m_IsUjRegiFocused = false;
        private bool m_IsSzervFocused = false;
        private bool m_IsAlkmodFocused = false;


        private bool m_AlkmodPopupVisible = false;
        private wind_alkmod alkmodwind = null;

        private bool m_SzervPopupVisible = false;
        private wind_szerv szervwind = null;

        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private bool disposed = false;


        public EgyebDolgAlkmodAdatok(berdataprovider DBClient, EditableDolgAlkRecord dolgalkrec)
        {
            InitializeComponent();

            // Bindings in the XAML resolve against this control, so they reach the record through
            // the DolgAlkRecord property.
            DataContext = this;

            dbclient = DBClient;

            alkmodwind = new wind_alkmod(dbclient);
            szervwind = new wind_szerv(dbclient);

            m_FolytathatoDolgalkok = new List<EditableDolgAlkRecord>();

            DolgAlkRecord = dolgalkrec;
            // A record not in edit mode is shown without BeginEdit, so the Tarol and Megsem
            // handlers assume edit mode was entered here.
            if (DolgAlkRecord.InEditMode)
            {
                DolgAlkRecord.BeginEdit();

                // The list of records that can be continued is loaded only when the record has no
                // previous id; each Dolgalk returned is wrapped in its own EditableDolgAlkRecord.
                if (dolgalkrec.ElozoDolgAlkId == 0)
                {
                    List<Dolgalk> fdolgalk = dbclient.FolytathatoDolgalkList(dolgalkrec.DolgKod, dolgalkrec.DolgAlkBelep);
                    foreach (Dolgalk dolg in fdolgalk)
                    {
                        m_FolytathatoDolgalkok.Add(new EditableDolgAlkRecord(dbclient, dolg));
                    }
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("VanFolytathatoDolgAlk"));
                }
            }

            // The handlers attached to the embedded grids here are detached again in Dispose.
            stAlkmod.Children.Add(alkmodwind);
            alkmodwind.AlkmodListDataGrid.MouseDoubleClick += AlkmodListDataGrid_MouseDoubleClick;


            stSzerv.Children.Add(szervwind);
            szervwind.SzervListDataGrid.MouseDoubleClick += SzervListDataGrid_MouseDoubleClick;

            // Window lookups are deferred to Loaded because Window.GetWindow finds no window until
            // the control is in a visual tree.
            Loaded += EgyebDolgAlkmodAdatok_Loaded;
            // Application.Current outlives this control, so this subscription is removed in
            // Dispose.
            Application.Current.Deactivated += Current_Deactivated;

        }


        private void Current_Deactivated(object sender, EventArgs e)
        {
            // Switching to another application closes both popups so they do not stay on top of
            // other windows.
            OsszesPopupLetilt();
        }


        private void EgyebDolgAlkmodAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means a later reload of the control does not attach the window
            // handlers a second time.
            Loaded -= EgyebDolgAlkmodAdatok_Loaded;

            wa = Window.GetWindow(tbAlkmod);
            if (wa != null)
            {
                wa.LocationChanged += wa_LocationChanged;// -popuphoz szükséges az ablak pozícióváltozásakor
                wa.SizeChanged += wa_SizeChanged;// -popuphoz szükséges az ablak méretváltozásakor
            }

            wsz = Window.GetWindow(tbSzerv);
            if (wsz != null)
            {
                wsz.LocationChanged += wsz_LocationChanged;// -popuphoz szükséges az ablak pozícióváltozásakor
                wsz.SizeChanged += wsz_SizeChanged;// -popuphoz szükséges az ablak méretváltozásakor
            }

            // Picks the initial focus from the record: a new record with continuable records gets
            // IsUjRegiFocused, an existing record gets IsSzervFocused, and a new record without
            // any gets IsAlkmodFocused, so exactly one flag is true.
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
                // The backing field is written directly here, so no IsAlkmodFocused notification
                // is raised on this path.
                m_IsAlkmodFocused = false;
            }
        }


        /// <summary>
        /// Setting the offset to a slightly different value and back makes the Popup recompute its
        /// placement, so it follows its target after the window is resized or moved; the same
        /// applies to the three handlers below.
        /// </summary>
        private void wsz_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double tmp = popupSzerv.HorizontalOffset;
            popupSzerv.HorizontalOffset = tmp + 0.01;
            popupSzerv.HorizontalOffset = tmp;
        }

        private void wsz_LocationChanged(object sender, EventArgs e)
        {
            double tmp = popupSzerv.HorizontalOffset;
            popupSzerv.HorizontalOffset = tmp + 0.01;
            popupSzerv.HorizontalOffset = tmp;
        }

        private void wa_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double tmp = popupAlkmod.HorizontalOffset;
            popupAlkmod.HorizontalOffset = tmp + 0.01;
            popupAlkmod.HorizontalOffset = tmp;
        }

        private void wa_LocationChanged(object sender, EventArgs e)
        {
            double tmp = popupAlkmod.HorizontalOffset;
            popupAlkmod.HorizontalOffset = tmp + 0.01;
            popupAlkmod.HorizontalOffset = tmp;
        }

        public EditableDolgAlkRecord DolgAlkRecord
        {
            get { return m_DolgAlkRecord; }
            set
            {
                m_DolgAlkRecord = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DolgAlkRecord"));
            }
        }

        /// <summary>
        /// True only when a record is present, no validation error is pending and the record is in
        /// edit mode; it is false after Dispose because the record is null then.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                if (m_DolgAlkRecord != null)
                {
                    return ((m_ErrorCount == 0) && (m_DolgAlkRecord.InEditMode));
                }
                else
                {
                    return false;
                }
            }
        }

        public List<EditableDolgAlkRecord> FolytathatoDolgAlkok
        {
            get
            {
                return m_FolytathatoDolgalkok;
            }
        }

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

        public bool IsUjRegiFocused
        {
            get
            {
                return m_IsUjRegiFocused;
            }

            // When the same value is assigned again, the flag is first dropped to false and
            // announced, so a binding sees a real change; for example, setting true while already
            // true yields a false then a true notification.
            set
            {
                if (m_IsUjRegiFocused == value)
                {
                    m_IsUjRegiFocused = false;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsUjRegiFocused"));
                }

                m_IsUjRegiFocused = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsUjRegiFocused"));
            }
        }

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
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsAlkmodFocused"));
                }

                m_IsAlkmodFocused = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsAlkmodFocused"));
            }
        }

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
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSzervFocused"));
                }

                m_IsSzervFocused = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSzervFocused"));
            }
        }


        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt on its own matches; Ctrl+Alt or Shift+Alt combinations fall through.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                // With Alt held WPF reports the key as Key.System and puts the actual key in
                // SystemKey.
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Alt+T respects the same Tarolhat condition that enables the button, so
                        // the shortcut cannot save past validation errors.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Every Added event is matched by a Removed event when the error clears, so the
            // counter returns to zero once all bindings are valid.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Tarolhat is computed on read, so it must be announced each time the counter moves.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }



        /// <summary>
        /// Used before opening either popup, so at most one of them is visible at a time.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            AlkmodPopupVisible = false;
            SzervPopupVisible = false;
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            bool siker = true;
            string hibazenet = string.Empty;
            // New records are sent with the Tarolas operation code and existing ones with
            // Modositas; hibazenet is filled by the provider through the ref parameter.
            if (dbclient.DolgAlkMuv(m_DolgAlkRecord.Record, m_DolgAlkRecord.UjDolgAlk ? Convert.ToInt16(DolgozoMuvelet.Tarolas) : Convert.ToInt16(DolgozoMuvelet.Modositas), ref hibazenet))
            {
                // When the record continues an earlier one, the earlier record is updated with the
                // id of the one just written, and the outcome of that call decides success.
                if (m_DolgAlkRecord.AlkFolytat)
                {
                    siker = dbclient.DolgAlkModiAlkNemSzuntmeg(m_DolgAlkRecord.ElozoDolgAlkId, m_DolgAlkRecord.Record.dolg_alk_id);
                }
            }
            else
            {
                siker = false;
            }

            // On failure EndEdit is skipped, so the record stays in edit mode and the user can
            // correct and retry; if only the second call failed, hibazenet may carry no detail.
            if (siker)
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_DolgAlkRecord.EndEdit();
            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + hibazenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Discards the changes made since BeginEdit.
            m_DolgAlkRecord.CancelEdit();
        }


        public bool AlkmodPopupVisible
        {
            get
            {
                return m_AlkmodPopupVisible;
            }
            set
            {
                // The equality guard avoids redundant notifications when OsszesPopupLetilt closes
                // a popup that is already closed.
                if (m_AlkmodPopupVisible == value)
                    return;

                m_AlkmodPopupVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AlkmodPopupVisible"));
            }
        }

        private void AlkmodListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AlkmodVisszaAd();
        }

        private void tbAlkmod_GotFocus(object sender, RoutedEventArgs e)
        {
            // Closing everything first keeps the Szerv popup from staying open beside this one.
            OsszesPopupLetilt();
            AlkmodPopupVisible = true;
        }

        private void tbAlkmod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (alkmodwind != null)
            {
                // The value comes from the bound record rather than from the TextBox text, and the
                // null check covers events arriving after Dispose.
                alkmodwind.Keresett = m_DolgAlkRecord.AlkMegnev;
            }
        }

        private void tbAlkmod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The key is not marked handled, so Tab still moves focus after the selection has been
            // taken; blank text takes no item.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.AlkMegnev)) AlkmodVisszaAd();
            }
            else
            {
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
            AlkmodPopupVisible = false;
        }

        private void AlkmodVisszaAd()
        {
            // With no list or no current item nothing is copied and the popup stays open.
            if (alkmodwind.Records != null)
            {
                if (alkmodwind.Records.CurrentItem != null)
                {
                    // Only the AlkKar key of the selected row is written into the record's
                    // AlkAzon.
                    m_DolgAlkRecord.AlkAzon = ((EditableAlkmodRecord)alkmodwind.Records.CurrentItem).AlkKar;
                    AlkmodPopupVisible = false;
                }
            }
        }

        public bool SzervPopupVisible
        {
            get
            {
                return m_SzervPopupVisible;
            }
            set
            {
                if (m_SzervPopupVisible == value)
                    return;

                m_SzervPopupVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SzervPopupVisible"));
            }
        }

        /// <summary>
        /// Same flow as AlkmodVisszaAd: the SzervKod of the current row goes into the record and
        /// the popup closes, otherwise nothing changes.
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

        private void tbSzerv_GotFocus(object sender, RoutedEventArgs e)
        {
            // Closes the Alkmod popup before opening this one.
            OsszesPopupLetilt();
            SzervPopupVisible = true;
        }

        private void tbSzerv_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (szervwind != null)
            {
                // Passes the record's SzervNev to the list's Keresett; skipped once Dispose has
                // set szervwind to null.
                szervwind.Keresett = m_DolgAlkRecord.SzervNev;
            }
        }

        private void tbSzerv_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Blank text leaves the record unchanged, and Tab still moves focus after the
            // selection.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgAlkRecord.SzervNev)) SzervVisszaAd();
            }
            else
            {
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




        /// <summary>
        /// GC.SuppressFinalize is called because cleanup has already run through Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // All cleanup below runs whether disposing is true or false.
            if (disposing)
            {
            }

            // The windows are null when Loaded never ran, so the checks skip unsubscribing in that
            // case.
            if (wa != null)
            {
                wa.LocationChanged -= wa_LocationChanged;// -popuphoz szükséges az ablak pozícióváltozásakor
                wa.SizeChanged -= wa_SizeChanged;// -popuphoz szükséges az ablak méretváltozásakor
            }
            if (wsz != null)
            {
                wsz.LocationChanged -= wsz_LocationChanged;// -popuphoz szükséges az ablak pozícióváltozásakor
                wsz.SizeChanged -= wsz_SizeChanged;// -popuphoz szükséges az ablak méretváltozásakor
            }

            // Must come before alkmodwind and szervwind are set to null, or the grids could no
            // longer be reached.
            alkmodwind.AlkmodListDataGrid.MouseDoubleClick -= AlkmodListDataGrid_MouseDoubleClick;
            szervwind.SzervListDataGrid.MouseDoubleClick -= SzervListDataGrid_MouseDoubleClick;

            m_FolytathatoDolgalkok.Clear();
            m_FolytathatoDolgalkok = null;

            alkmodwind = null;
            szervwind = null;
            // Removes the embedded lookup controls from the visual tree.
            stSzerv.Children.Clear();
            stAlkmod.Children.Clear();


            m_DolgAlkRecord = null;

            // Dropping all subscribers stops bindings from being notified by this instance
            // afterwards.
            PropertyChanged = null;


            this.PreviewKeyDown -= UserControl_PreviewKeyDown;


            // Application.Current outlives the control, so this is the subscription that would
            // otherwise keep it reachable.
            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
    }
}
