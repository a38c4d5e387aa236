using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace berdotnet.dolgozok
{
    /// <summary>
    /// Interaction logic for DolgozoElerhetosegAdatok.xaml
    /// </summary>
    public partial class DolgozoElerhetosegAdatok : UserControl, System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        private int m_ErrorCount = 0;
        private berdataprovider dbclient = null;
        private EditableDolgozoRecord m_DolgozoRecord;
        private Window w;
        private Window wi;
        private bool m_CimKozteruletJellegPopupVisible = false;
        private wind_kozterj cimkozterjwind = null;    // Az ehhez tartozó Child Window
        private bool m_IdeigCimKozteruletJellegPopupVisible = false;
        private wind_kozterj ideigkozterjwind = null;    // Az ehhez tartozó Child Window
        private bool disposed = false;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private bool m_IsCimIrszamFocused = false;

        /// <summary>
        /// Ez kell, hogy az irányítószám mezőből törölje a fókuszt, amikor belépnek az
        /// adatkezelő felületre
        /// </summary>
        public bool IsCimIrszamFocused
        {
            get { return m_IsCimIrszamFocused; }
            set
            {
                // When the value is already the same, it is first set to false and announced, so a
                // repeated request to focus still raises a change the view can react to; without
                // this, assigning true twice would not move focus back to the postal-code field.
                if (m_IsCimIrszamFocused == value)
                {
                    // Ha már eleve igaz, akkor először hamisra kell állítani
                    m_IsCimIrszamFocused = false;
                    if (this.PropertyChanged != null) this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsCimIrszamFocused"));
                }
                m_IsCimIrszamFocused = value;
                if (this.PropertyChanged != null) this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsCimIrszamFocused"));
            }
        }

        public DolgozoElerhetosegAdatok(berdataprovider DBClient, EditableDolgozoRecord dolgrec)
        {
            InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            DolgozoRecord = dolgrec;
            if (DolgozoRecord.InEditMode)
            {
                DolgozoRecord.BeginEdit();
            }
            // Each address gets its own list window hosted in its popup's grid, so the two filters
            // and selections stay independent.
            cimkozterjwind = new wind_kozterj(dbclient);
            st.Children.Add(cimkozterjwind);
            cimkozterjwind.KozterjListDataGrid.MouseDoubleClick += CimKozterjListDataGrid_MouseDoubleClick;
            ideigkozterjwind = new wind_kozterj(dbclient);
            sti.Children.Add(ideigkozterjwind);
            ideigkozterjwind.KozterjListDataGrid.MouseDoubleClick += IdeigCimKozterjListDataGrid_MouseDoubleClick;
            this.Loaded += DolgozoElerhetosegAdatok_Loaded;
            // The popups use StaysOpen="True", so they would stay on top of other applications;
            // closing them whenever the application loses activation prevents that.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void DolgozoElerhetosegAdatok_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once when the control is reattached, so the handler
            // removes itself to avoid subscribing to the window events twice.
            this.Loaded -= DolgozoElerhetosegAdatok_Loaded;
            // The owning window is only reachable once the control is in the visual tree, which is
            // why this lookup happens on Loaded and not in the constructor.
            w = Window.GetWindow(tbCimKozteruletJelleg);
            if (w != null)
            {
                // Ez a sor és az alatta levő kettő képes elmozdítani a mezőt és fix helyen tartani azt
                w.LocationChanged += w_LocationChanged;
                w.SizeChanged += w_SizeChanged;
            }
            wi = Window.GetWindow(tbIdeigCimKozteruletJelleg);
            if (wi != null)
            {
                // Ez a sor és az alatta levő kettő képes elmozdítani a mezőt és fix helyen tartani azt
                wi.LocationChanged += wi_LocationChanged;
                wi.SizeChanged += wi_SizeChanged;
            }
            if (DolgozoRecord.InEditMode)
                IsCimIrszamFocused = true;
            else
                IsCimIrszamFocused = false;
        }

        /// <summary>
        /// A felugró panel helyben tartásához szükséges eseménykezelő
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wi_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double oldhoff = popupIdeigCimKozteruletJelleg.HorizontalOffset;
            // Popup does not reposition itself when its owner window moves or resizes. Nudging
            // HorizontalOffset by 0.01 and setting it back makes the Popup recompute its placement
            // against the text box; both assignments are needed, since setting the same value
            // alone raises no change and the popup would stay at its old screen position.
            popupIdeigCimKozteruletJelleg.HorizontalOffset = oldhoff + .01;
            popupIdeigCimKozteruletJelleg.HorizontalOffset = oldhoff;
        }

        /// <summary>
        /// A felugró panel helyben tartásához szükséges eseménykezelő
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wi_LocationChanged(object sender, EventArgs e)
        {
            double oldhoff = popupIdeigCimKozteruletJelleg.HorizontalOffset;
            popupIdeigCimKozteruletJelleg.HorizontalOffset = oldhoff + .01;
            popupIdeigCimKozteruletJelleg.HorizontalOffset = oldhoff;
        }

        /// <summary>
        /// A felugró panel helyben tartásához szükséges eseménykezelő
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double oldhoff = popupCimKozteruletJelleg.HorizontalOffset;
            popupCimKozteruletJelleg.HorizontalOffset = oldhoff + .01;
            popupCimKozteruletJelleg.HorizontalOffset = oldhoff;
        }

        /// <summary>
        /// A felugró panel helyben tartásához szükséges eseménykezelő
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void w_LocationChanged(object sender, EventArgs e)
        {
            // Same nudge as the temporary-address handlers, for the permanent-address popup: the
            // offset is moved by 0.01 and restored so the popup is placed again under
            // tbCimKozteruletJelleg after the window moves.
            double oldhoff = popupCimKozteruletJelleg.HorizontalOffset;
            popupCimKozteruletJelleg.HorizontalOffset = oldhoff + .01;
            popupCimKozteruletJelleg.HorizontalOffset = oldhoff;
        }

        public EditableDolgozoRecord DolgozoRecord
        {
            get { return m_DolgozoRecord; }
            set
            {
                m_DolgozoRecord = value;
                if (this.PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DolgozoRecord"));
            }
        }

        public bool Tarolhat
        {
            get
            {
                // Saving is allowed only with no open validation errors and while the record is in
                // edit mode; with no record it is always false.
                if (m_DolgozoRecord != null)
                    return ((m_ErrorCount == 0) && m_DolgozoRecord.InEditMode);
                else
                    return false;
            }
        }

        /// <summary>
        /// A beillesztéshez szükséges eseménykezelő
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CimKozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CimKozterJellegVisszaAd();
        }

        /// <summary>
        /// A felugró panel előjön, ha a mező fókuszba kerül
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbCimKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            // Only one popup is open at a time: the other one is closed before this one is shown.
            OsszesPopupLetilt();
            CimKozteruletJellegPopupVisible = true;
        }

        /// <summary>
        /// A szűrésnek megfelelő tartalom beillesztése - több helyen máshol is van már ilyen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbCimKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (cimkozterjwind != null)
            {
                // The list filter follows the bound record value, which is up to date here because
                // the binding updates on every property change.
                cimkozterjwind.Keresett = m_DolgozoRecord.CimKozteruletJelleg;
            }
        }

        /// <summary>
        /// A szűrésnek megfelelő tartalom beillesztése - több helyen máshol is van már ilyen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbCimKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return and Tab copy the current list item only when something was typed; with an
            // empty or whitespace-only field the key passes on normally and nothing is replaced.
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgozoRecord.CimKozteruletJelleg))
                    CimKozterJellegVisszaAd();
            }
            else if (System.Windows.Input.Key.Escape == e.Key)
            {
                CimKozteruletJellegPopupVisible = false;
            }
        }

        /// <summary>
        /// A kiválasztott elem beillesztéséért felelős rész
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            CimKozterJellegVisszaAd();
        }

        /// <summary>
        /// A megnyitó panel eltüntetéséért felelős rész
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            CimKozteruletJellegPopupVisible = false;
        }

        /// <summary>
        /// A közterület jellegének beillesztéséért felelős rész
        /// </summary>
        void CimKozterJellegVisszaAd()
        {
            // Nothing is copied and the popup stays open when the list has no records or no
            // current item, so a double click on an empty list has no effect.
            if (cimkozterjwind.KozterjRecords != null)
            {
                if (cimkozterjwind.KozterjRecords.CurrentItem != null)
                {
                    // The chosen street-type name overwrites the typed text; this raises
                    // TextChanged, which sets the filter to the full name.
                    m_DolgozoRecord.CimKozteruletJelleg = ((EditableKozterjRecord)cimkozterjwind.KozterjRecords.CurrentItem).KozterMegnev;           // Ez lesz beillesztve ebbe
                    CimKozteruletJellegPopupVisible = false;
                }
            }
        }

        /// <summary>
        /// A panel megjelenéséért és láthatóságáért felelős rész
        /// </summary>
        public bool CimKozteruletJellegPopupVisible
        {
            get { return m_CimKozteruletJellegPopupVisible; }
            set
            {
                // Returning early on an unchanged value avoids redundant notifications to the
                // Popup's IsOpen binding.
                if (m_CimKozteruletJellegPopupVisible == value)
                    return;

                m_CimKozteruletJellegPopupVisible = value;
                if (this.PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CimKozteruletJellegPopupVisible"));
            }
        }

        /// <summary>
        /// A beillesztéshez szükséges eseménykezelő
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IdeigCimKozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IdeigCimKozterJellegVisszaAd();
        }

        /// <summary>
        /// A felugró panel előjön, ha a mező fókuszba kerül
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbIdeigCimKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            IdeigCimKozteruletJellegPopupVisible = true;
        }

        /// <summary>
        /// A szűrésnek megfelelő tartalom beillesztése - több helyen máshol is van már ilyen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbIdeigCimKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (ideigkozterjwind != null)
            {
                ideigkozterjwind.Keresett = m_DolgozoRecord.IdeigCimKozteruletJelleg;
            }
        }

        /// <summary>
        /// A szűrésnek megfelelő tartalom beillesztése - több helyen máshol is van már ilyen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbIdeigCimKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (System.Windows.Input.Key.Return == e.Key || System.Windows.Input.Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgozoRecord.IdeigCimKozteruletJelleg))
                    IdeigCimKozterJellegVisszaAd();
            }
            else if (System.Windows.Input.Key.Escape == e.Key)
            {
                IdeigCimKozteruletJellegPopupVisible = false;
            }
        }

        /// <summary>
        /// A kiválasztott elem beillesztéséért felelős rész
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPopupKi_Click(object sender, RoutedEventArgs e)
        {
            IdeigCimKozterJellegVisszaAd();
        }

        /// <summary>
        /// A megnyitó panel eltüntetéséért felelős rész
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPopupCi_Click(object sender, RoutedEventArgs e)
        {
            IdeigCimKozteruletJellegPopupVisible = false;
        }

        /// <summary>
        /// A közterület jellegének beillesztéséért felelős rész
        /// </summary>
        void IdeigCimKozterJellegVisszaAd()
        {
            if (ideigkozterjwind.KozterjRecords != null)
            {
                if (ideigkozterjwind.KozterjRecords.CurrentItem != null)
                {
                    m_DolgozoRecord.IdeigCimKozteruletJelleg = ((EditableKozterjRecord)ideigkozterjwind.KozterjRecords.CurrentItem).KozterMegnev;           // Ez lesz beillesztve ebbe
                    IdeigCimKozteruletJellegPopupVisible = false;
                }
            }
        }

        /// <summary>
        /// A panel megjelenéséért és láthatóságáért felelős rész
        /// </summary>
        public bool IdeigCimKozteruletJellegPopupVisible
        {
            get { return m_IdeigCimKozteruletJellegPopupVisible; }
            set
            {
                if (m_IdeigCimKozteruletJellegPopupVisible == value)
                    return;

                m_IdeigCimKozteruletJellegPopupVisible = value;
                if (this.PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IdeigCimKozteruletJellegPopupVisible"));
            }
        }

        /// <summary>
        /// Billentyűkombinációk kezelése
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the letter in SystemKey rather than Key, so the switch
            // reads SystemKey; any other modifier combination is ignored.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
                            // IsEnabled comes from a binding that may lag, so Tarolhat is checked
                            // again before the click is raised.
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                }
        }

        /// <summary>
        /// Az adatok tárolásához szükséges rész
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // Az adatok XML kompatibilissá tétele
            m_DolgozoRecord.Record.lakcim = dbclient.CimXmlbe(m_DolgozoRecord.Lakcim);
            m_DolgozoRecord.Record.ideigleneslakcim = dbclient.CimXmlbe(m_DolgozoRecord.IdeiglenesLakcim);
            m_DolgozoRecord.Record.dolg_egyeb = dbclient.DolgEgyebAdatXmlbe(m_DolgozoRecord.DolgEgyeb);
            // Az adatok tárolása
            String sHiba = string.Empty;
            // On failure the record stays in edit mode, so the user can correct the data and save
            // again; EndEdit runs only after a successful save.
            if (dbclient.DolgozoMuv(m_DolgozoRecord.Record, 1, ref sHiba))
            {
                System.Windows.MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                m_DolgozoRecord.EndEdit();
            }
            else
            { System.Windows.MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + sHiba, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// A módosítás lezárásához szükséges rész
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel undoes the changes through the record's own edit transaction started by
            // BeginEdit.
            m_DolgozoRecord.CancelEdit();
        }

        // Ezt a ws választottuk ki, hogy itt számoljuk össze a hibákat, mert épp itt volt szükségünk az adat tulajdonságokra
        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Each Added event raises the count and every other action lowers it, so the count
            // stays right only if every added error is later reported as removed; Tarolhat allows
            // saving only while this count is zero.
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            // Tarolhat is computed, not stored, so the change is announced here by name to refresh
            // the save button's IsEnabled binding.
            if (this.PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Bármely mező fókuszba kerülésekor az összes felugró panel eltűnik
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Az összes felugró panel eltűnik
        /// </summary>
        private void OsszesPopupLetilt()
        {
            CimKozteruletJellegPopupVisible = false;
            IdeigCimKozteruletJellegPopupVisible = false;
        }

        /// <summary>
        /// Memória felszabdításához szükséges rész
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Itt kezeljük le a GC lehetőséget
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(Boolean disposing)
        {
            // Repeated Dispose calls do nothing after the first.
            if (disposed)
                return;

            if (disposing)
            {
            }
            // The window handlers are removed because the window outlives this control, and its
            // event references would otherwise keep the control alive.
            if (w != null)
            {
                w.LocationChanged -= w_LocationChanged;
                w.SizeChanged -= w_SizeChanged;
            }
            if (wi != null)
            {
                wi.LocationChanged -= wi_LocationChanged;
                wi.SizeChanged -= wi_SizeChanged;
            }
            cimkozterjwind.KozterjListDataGrid.MouseDoubleClick -= CimKozterjListDataGrid_MouseDoubleClick;
            ideigkozterjwind.KozterjListDataGrid.MouseDoubleClick -= IdeigCimKozterjListDataGrid_MouseDoubleClick;
            cimkozterjwind = null;
            ideigkozterjwind = null;
            // Clearing PropertyChanged drops every binding subscriber at once, so no notification
            // reaches the view after disposal.
            PropertyChanged = null;
            m_DolgozoRecord = null;
            // Removing the hosted list windows from the popup grids detaches them from this
            // control's visual tree.
            st.Children.Clear();
            sti.Children.Clear();
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;

            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
    }
}
