/*
 * Runs a data-entry dialog for a new employee record. The dialog binds to itself, shows eight
 * lookup lists in popups next to their text boxes, and on save writes the employee and many
 * dependent records through the data provider. Each lookup works the same way: focusing its text
 * box opens its popup, typing pushes a record value into the lookup's Keresett filter, and a
 * double-click, Return/Tab or the OK button copies the current row into the record and closes the
 * popup. All popups close together when the application loses activation. Each popup is nudged
 * when its host window moves or resizes, so it stays beside its text box. Dispose detaches the
 * window and list handlers and clears the panels that hold the lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Threading;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for FelveteliAdatlapPopup.xaml
    /// </summary>
    public partial class FelveteliAdatlapPopup : Window, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Record being edited. Every lookup selection writes into it and the save path reads it,
        /// so it must be set before the text box handlers that read it run; the constructor sets it
        /// right after InitializeComponent.
        /// </summary>
        private EditableUjDolgozoRecord m_DolgRecord;
        /// <summary>
        /// Windows that host the text boxes the popups belong to, looked up once in Adatlap_Loaded.
        /// They are kept so that Dispose can remove the same LocationChanged and SizeChanged
        /// handlers. The text boxes are named elements of this window, so each lookup normally
        /// yields this window, and each field then carries its own pair of handlers on it.
        /// </summary>
        private Window w;
        private Window wsz;
        private Window wa;
        private Window wc;
        private Window wi;
        private Window wf;
        private Window walkmod;
        private Window wt;
        /// <summary>
        /// Set at the end of Dispose(bool), so a second call returns at once.
        /// </summary>
        private bool disposed;

        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";

        /// <summary>
        /// Number of validation errors currently reported by bound controls. Validation_Error
        /// raises and lowers it, and Tarolhat is true only when it is zero.
        /// </summary>
        private int m_ErrorCount = 0;

        /// <summary>
        /// Data provider passed to every lookup control and used for every write in
        /// TarolButton_Click.
        /// </summary>
        private berdataprovider dbclient = null;

        public FelveteliAdatlapPopup(berdataprovider DBClient, EditableUjDolgozoRecord dolgrec)
        {
            // InitializeComponent must run first because it creates the named panels (st,
            // stAllamp, stFeor and the rest) that the lookup controls are added to below.
            InitializeComponent();
            // With the window as its own DataContext, XAML can bind to DolgRecord, Tarolhat,
            // WindowTitle and the popup flags. Those properties raise PropertyChanged so the
            // bindings refresh.
            this.DataContext = this;
            dbclient = DBClient;
            // Assigned through the property so a DolgRecord notification is raised. The record is
            // then flagged as being edited, and MegsemButton_Click later calls CancelEdit on it.
            DolgRecord = dolgrec;
            dolgrec.InEditMode = true;
            // The lookups are created only after InitializeComponent. Text changes raised before
            // this point find them null, which is why the TextChanged handlers check for null.
            tituluswind = new wind_titulus(dbclient);
            allampwind = new wind_allamp(dbclient);
            // Birth country and citizenship use two separate wind_allamp instances, so each keeps
            // its own filter and current row. Their Sorrend is set to 3 and 4 below.
            szulorszwind = new wind_allamp(dbclient);
            telephelywind = new wind_telephely(dbclient);
            // Each lookup goes into its popup's panel, and its grid's double-click is routed to
            // the matching ...VisszaAd method, which copies the current row into the record.
            st.Children.Add(tituluswind);
            tituluswind.TitulusListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(TitulusListDataGrid_MouseDoubleClick);
            stSzulorsz.Children.Add(szulorszwind);
            szulorszwind.AllampListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(SzulorzsagListDataGrid_MouseDoubleClick);
            szulorszwind.Sorrend = 3;
            stAllamp.Children.Add(allampwind);
            allampwind.AllampListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(AllampolgListDataGrid_MouseDoubleClick);
            allampwind.Sorrend = 4;
            cimkozterjwind = new wind_kozterj(dbclient);
            stc.Children.Add(cimkozterjwind);
            cimkozterjwind.KozterjListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(CimKozterjListDataGrid_MouseDoubleClick);
            ideigkozterjwind = new wind_kozterj(dbclient);
            sti.Children.Add(ideigkozterjwind);
            ideigkozterjwind.KozterjListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(IdeigCimKozterjListDataGrid_MouseDoubleClick);
            // A single wind_feor serves both tbFeor and tbFeorNev; their focus handlers switch its
            // Sorrend between 1 and 0.
            feorwind = new wind_feor(dbclient, 0);
            stFeor.Children.Add(feorwind);
            feorwind.FeorListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(FeorListDataGrid_MouseDoubleClick);
            alkmodwind = new wind_alkmod(dbclient);
            stAlkmod.Children.Add(alkmodwind);
            alkmodwind.AlkmodListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(AlkmodListDataGrid_MouseDoubleClick);
            stTelephely.Children.Add(telephelywind);
            telephelywind.TelephelyListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(TelephelyListDataGrid_MouseDoubleClick);
            // GetWindow needs the loaded visual tree, so the window references are gathered in
            // Adatlap_Loaded rather than here.
            this.Loaded += new RoutedEventHandler(Adatlap_Loaded);
            // Application.Current outlives this window, so the handler is removed on Closed.
            // Without that, the application would keep a reference to the closed window and keep
            // calling OsszesPopupLetilt on it. A new delegate instance removes the original
            // because delegates compare by target and method.
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);
            this.Closed += (s, e) => Application.Current.Deactivated -= new EventHandler(Current_Deactivated);
        }

        /// <summary>
        /// A WPF Popup is a separate topmost window that stays visible over other applications.
        /// Every popup is therefore closed when this application is deactivated.
        /// </summary>
        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        void Adatlap_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes itself first, so a later Loaded event cannot attach a second set of
            // window handlers.
            this.Loaded -= new RoutedEventHandler(Adatlap_Loaded);
            // GetWindow returns the window that contains the given text box, or null. Only
            // non-null results get handlers, and Dispose checks the same fields before detaching.
            walkmod = Window.GetWindow(tbAlkmod);
            if(walkmod != null)
            {
                walkmod.LocationChanged += new EventHandler(walkmod_LocationChanged);
                walkmod.SizeChanged += new SizeChangedEventHandler(walkmod_SizeChanged);
            }
            w = Window.GetWindow(tbTitulus);
            if (w != null)
            {
                w.LocationChanged += new EventHandler(w_LocationChanged);
                w.SizeChanged += new SizeChangedEventHandler(w_SizeChanged);
            }
            wsz = Window.GetWindow(tbSzulorszag);
            if (wsz != null)
            {
                wsz.LocationChanged += new EventHandler(wsz_LocationChanged);
                wsz.SizeChanged += new SizeChangedEventHandler(wsz_SizeChanged);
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
            wf = Window.GetWindow(tbFeor);
            if (wf != null)
            {
                wf.LocationChanged += new EventHandler(wf_LocationChanged);
                wf.SizeChanged += new SizeChangedEventHandler(wf_SizeChanged);
            }
            wt = Window.GetWindow(tbTelephelyNev);
            if (wt != null)
            {
                wt.LocationChanged += new EventHandler(wt_LocationChanged);
                wt.SizeChanged += new SizeChangedEventHandler(wt_SizeChanged);
            }
        }

        /// <summary>
        /// A Popup does not follow its placement target when the window moves or resizes. Changing
        /// HorizontalOffset forces it to recompute its position. Adding 0.01 and restoring the old
        /// value leaves the offset as it was: for example 0 becomes 0.01 and then 0 again, and each
        /// step repositions the popup.
        /// </summary>
        void wt_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double o = popupTelephely.HorizontalOffset;
            popupTelephely.HorizontalOffset = o + 0.01;
            popupTelephely.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupTelephely when the host window moves.
        /// </summary>
        void wt_LocationChanged(object sender, EventArgs e)
        {
            double o = popupTelephely.HorizontalOffset;
            popupTelephely.HorizontalOffset = o + 0.01;
            popupTelephely.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupAllamp after a resize.
        /// </summary>
        void wa_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double o = popupAllamp.HorizontalOffset;
            popupAllamp.HorizontalOffset = o + 0.01;
            popupAllamp.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupAllamp after a move.
        /// </summary>
        void wa_LocationChanged(object sender, EventArgs e)
        {
            double o = popupAllamp.HorizontalOffset;
            popupAllamp.HorizontalOffset = o + 0.01;
            popupAllamp.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupTitulus after a resize.
        /// </summary>
        void w_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double o = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = o + 0.01;
            popupTitulus.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupTitulus after a move.
        /// </summary>
        void w_LocationChanged(object sender, EventArgs e)
        {
            double o = popupTitulus.HorizontalOffset;
            popupTitulus.HorizontalOffset = o + 0.01;
            popupTitulus.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupSzulorszag after a resize.
        /// </summary>
        void wsz_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double o = popupSzulorszag.HorizontalOffset;
            popupSzulorszag.HorizontalOffset = o + 0.01;
            popupSzulorszag.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupSzulorszag after a move.
        /// </summary>
        void wsz_LocationChanged(object sender, EventArgs e)
        {
            double o = popupSzulorszag.HorizontalOffset;
            popupSzulorszag.HorizontalOffset = o + 0.01;
            popupSzulorszag.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupAlkmod after a resize.
        /// </summary>
        void walkmod_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double o = popupAlkmod.HorizontalOffset;
            popupAlkmod.HorizontalOffset = o + 0.01;
            popupAlkmod.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupAlkmod after a move.
        /// </summary>
        void walkmod_LocationChanged(object sender, EventArgs e)
        {
            double o = popupAlkmod.HorizontalOffset;
            popupAlkmod.HorizontalOffset = o + 0.01;
            popupAlkmod.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupIdeigCimKozteruletJelleg after a resize.
        /// </summary>
        void wi_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double o = popupIdeigCimKozteruletJelleg.HorizontalOffset;
            popupIdeigCimKozteruletJelleg.HorizontalOffset = o + 0.01;
            popupIdeigCimKozteruletJelleg.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupIdeigCimKozteruletJelleg after a move.
        /// </summary>
        void wi_LocationChanged(object sender, EventArgs e)
        {
            double o = popupIdeigCimKozteruletJelleg.HorizontalOffset;
            popupIdeigCimKozteruletJelleg.HorizontalOffset = o + 0.01;
            popupIdeigCimKozteruletJelleg.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupCimKozteruletJelleg after a resize.
        /// </summary>
        void wc_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double o = popupCimKozteruletJelleg.HorizontalOffset;
            popupCimKozteruletJelleg.HorizontalOffset = o + 0.01;
            popupCimKozteruletJelleg.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupCimKozteruletJelleg after a move.
        /// </summary>
        void wc_LocationChanged(object sender, EventArgs e)
        {
            double o = popupCimKozteruletJelleg.HorizontalOffset;
            popupCimKozteruletJelleg.HorizontalOffset = o + 0.01;
            popupCimKozteruletJelleg.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupFeor after a resize.
        /// </summary>
        void wf_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double o = popupFeor.HorizontalOffset;
            popupFeor.HorizontalOffset = o + 0.01;
            popupFeor.HorizontalOffset = o;
        }

        /// <summary>
        /// Same nudge for popupFeor after a move.
        /// </summary>
        void wf_LocationChanged(object sender, EventArgs e)
        {
            double o = popupFeor.HorizontalOffset;
            popupFeor.HorizontalOffset = o + 0.01;
            popupFeor.HorizontalOffset = o;
        }

        /// <summary>
        /// Focus in a field that has no lookup closes every open popup.
        /// </summary>
        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Keyboard focus in a date picker closes every lookup popup, the same as for plain fields.
        /// </summary>
        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        



        #region TelephelyPopup

        private bool m_TelephelyPopupVisible = false;
        private wind_telephely telephelywind = null;

        /// <summary>
        /// The equality check skips the event when the value is unchanged. Repeated closes from
        /// OsszesPopupLetilt therefore raise nothing for a popup that is already closed.
        /// </summary>
        public bool TelephelyPopupVisible
        {
            get { return m_TelephelyPopupVisible; }
            set
            {
                if (m_TelephelyPopupVisible == value) return;

                m_TelephelyPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("TelephelyPopupVisible"));
            }
        }

        /// <summary>
        /// Copies the TelephelyId of the lookup's current row into the record and closes the popup.
        /// With no current row, neither the record nor the popup changes. The cast expects
        /// EditableTelephelyRecord items and throws InvalidCastException for any other type.
        /// </summary>
        private void TelephelyVisszaAd()
        {
            if (telephelywind.TRecords.CurrentItem != null)
            {
                m_DolgRecord.TelephelyId = ((EditableTelephelyRecord)(telephelywind.TRecords.CurrentItem)).TelephelyId;
                TelephelyPopupVisible = false;
            }
        }

        /// <summary>
        /// A double-click on a row accepts it the same way the OK button does.
        /// </summary>
        private void TelephelyListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TelephelyVisszaAd();
        }

        /// <summary>
        /// Opens only this popup; it does not call OsszesPopupLetilt, so other popups keep their
        /// state.
        /// </summary>
        private void tbTelephelyNev_GotFocus(object sender, RoutedEventArgs e)
        {
            
            TelephelyPopupVisible = true;

        }

        /// <summary>
        /// The OK button accepts the current row.
        /// </summary>
        private void btnPopupKTel_Click(object sender, RoutedEventArgs e)
        {
            TelephelyVisszaAd();
        }

        /// <summary>
        /// The Cancel button closes the popup without touching the record.
        /// </summary>
        private void btnPopupCTel_Click(object sender, RoutedEventArgs e)
        {
            TelephelyPopupVisible = false;
        }

        /// <summary>
        /// Filters the lookup by the record's MunkavegzesHelye, not by the text box's Text, and
        /// only when that value is non-null.
        /// </summary>
        private void tbTelephelyNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_DolgRecord.MunkavegzesHelye != null && telephelywind != null)
                telephelywind.Keresett = m_DolgRecord.MunkavegzesHelye;
        }

        /// <summary>
        /// Return or Tab accepts the current row only when the typed place is not blank; Escape
        /// just closes. The event is not marked handled, so Tab still moves focus and the key still
        /// reaches the text box.
        /// </summary>
        private void tbTelephelyNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(m_DolgRecord.MunkavegzesHelye))
                    TelephelyVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                TelephelyPopupVisible = false;
            }
        }

        #endregion

        #region TitulusPopup
        private bool m_TitulusPopupVisible = false;
        private wind_titulus tituluswind = null;

        /// <summary>
        /// Same guarded notification as TelephelyPopupVisible.
        /// </summary>
        public bool TitulusPopupVisible
        {
            get { return m_TitulusPopupVisible; }
            set
            {
                if (m_TitulusPopupVisible == value) return;
                
                m_TitulusPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("TitulusPopupVisible"));
            }
        }

        /// <summary>
        /// A double-click accepts the clicked title row.
        /// </summary>
        private void TitulusListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TitulusVisszaAd();
        }

        /// <summary>
        /// Closes every popup before opening this one, so the previous field's popup does not stay
        /// open.
        /// </summary>
        private void tbTitulus_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            TitulusPopupVisible = true;

        }

        /// <summary>
        /// The OK button accepts the current title row.
        /// </summary>
        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            TitulusVisszaAd();
        }

        /// <summary>
        /// The Cancel button closes without changing Titulus.
        /// </summary>
        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            TitulusPopupVisible = false;
        }

        private void tbTitulus_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both null checks matter: the lookup or the record may not exist yet when text
            // changes during construction.
            if (tituluswind != null)
            {
                if (m_DolgRecord != null) tituluswind.Keresett = m_DolgRecord.Titulus;
            }
        }

        /// <summary>
        /// Accepts only when the typed title is not blank. Tabbing out of an empty field therefore
        /// leaves Titulus empty instead of taking whatever row the list has current.
        /// </summary>
        private void tbTitulus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgRecord.Titulus))
                    TitulusVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                TitulusPopupVisible = false;
            }
        }

        /// <summary>
        /// Writes the selected row's TitulusNev into the record, so the title is stored as text.
        /// Nothing happens when the list has no collection or no current row.
        /// </summary>
        private void TitulusVisszaAd()
        {
            if (tituluswind.TitulusRecords != null)
            {
                if (tituluswind.TitulusRecords.CurrentItem != null)
                {
                    m_DolgRecord.Titulus =
                    ((EditableTitulusRecord)(tituluswind.TitulusRecords.CurrentItem)).TitulusNev;
                    TitulusPopupVisible = false;
                }
            }
        }


        #endregion


        /// <summary>
        /// Closes all eight popups through their properties, so each raises PropertyChanged only if
        /// it was open. It runs when the application is deactivated, when a field without a lookup
        /// or a date picker gets focus, and before most popups open.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            TitulusPopupVisible = false;
            SzulorszagPopupVisible = false;
            AllampPopupVisible = false;
            CimKozteruletJellegPopupVisible = false;
            IdeigCimKozteruletJellegPopupVisible = false;
            FeorPopupVisible = false;
            AlkmodPopupVisible = false;
            TelephelyPopupVisible = false;
        }


        #region AlkmodPopup

        private bool m_AlkmodPopupVisible = false;
        private wind_alkmod alkmodwind = null;

        /// <summary>
        /// Same guarded notification as the other popup flags.
        /// </summary>
        public bool AlkmodPopupVisible
        {
            get { return m_AlkmodPopupVisible; }
            set
            {
                if (m_AlkmodPopupVisible == value) return;

                m_AlkmodPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AlkmodPopupVisible"));
            }
        }

        /// <summary>
        /// A double-click accepts the clicked employment-kind row.
        /// </summary>
        private void AlkmodListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AlkmodVisszaAd();
        }

        /// <summary>
        /// On focus the filter is seeded with the record's AlkAzon. Later typing filters by
        /// AlkMegnev instead.
        /// </summary>
        private void tbAlkmod_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            alkmodwind.Keresett = m_DolgRecord.AlkAzon;
            AlkmodPopupVisible = true;
        }

        private void tbAlkmod_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Typing filters the list by AlkMegnev from the record.
            if (alkmodwind != null)
            {
                alkmodwind.Keresett = m_DolgRecord.AlkMegnev;
            }
        }

        /// <summary>
        /// Return or Tab accepts only when AlkMegnev is not blank; Escape closes.
        /// </summary>
        private void tbAlkmod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgRecord.AlkMegnev))
                    AlkmodVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                AlkmodPopupVisible = false;
            }
        }

        /// <summary>
        /// The OK button accepts the current row.
        /// </summary>
        private void btnPopupAK_Click(object sender, RoutedEventArgs e)
        {
            AlkmodVisszaAd();
        }

        /// <summary>
        /// The Cancel button closes without changing AlkAzon.
        /// </summary>
        private void btnPopupAC_Click(object sender, RoutedEventArgs e)
        {
            AlkmodPopupVisible = false;
        }

        /// <summary>
        /// Stores the selected row's AlkKar into AlkAzon, the same property that seeds the filter
        /// on focus. Nothing changes when there is no collection or no current row.
        /// </summary>
        private void AlkmodVisszaAd()
        {
            if (alkmodwind.Records != null)
            {
                if (alkmodwind.Records.CurrentItem != null)
                {
                    m_DolgRecord.AlkAzon =
                    ((EditableAlkmodRecord)(alkmodwind.Records.CurrentItem)).AlkKar;
                    AlkmodPopupVisible = false;
                }
            }
        }

        #endregion

        #region SzulorszagPopup

        private bool m_SzulorszagPopupVisible = false;
        private wind_allamp szulorszwind = null;

        /// <summary>
        /// Same guarded notification as the other popup flags.
        /// </summary>
        public bool SzulorszagPopupVisible
        {
            get { return m_SzulorszagPopupVisible; }
            set
            {
                if (m_SzulorszagPopupVisible == value) return;

                m_SzulorszagPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SzulorszagPopupVisible"));
            }
        }

        /// <summary>
        /// A double-click accepts the clicked country row.
        /// </summary>
        private void SzulorzsagListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SzulorszagVisszaAd();
        }

        /// <summary>
        /// Closes the other popups, then opens the birth-country list.
        /// </summary>
        private void tbSzulorszag_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            SzulorszagPopupVisible = true;

        }

        /// <summary>
        /// Filtering uses SzulorszagNev, while SzulorszagVisszaAd writes Allamkod into Szulorszag.
        /// The filter property and the stored property differ.
        /// </summary>
        private void tbSzulorszag_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (szulorszwind != null)
            {
                szulorszwind.Keresett = m_DolgRecord.SzulorszagNev;
            }
        }

        /// <summary>
        /// Unlike the title and FEOR fields, Return or Tab accepts the current row even when the
        /// field is blank.
        /// </summary>
        private void tbSzulorszag_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                SzulorszagVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                SzulorszagPopupVisible = false;
            }
        }

        /// <summary>
        /// The OK button accepts the current country row.
        /// </summary>
        private void btnPopupSzoK_Click(object sender, RoutedEventArgs e)
        {
            SzulorszagVisszaAd();
        }

        /// <summary>
        /// The Cancel button closes without changing Szulorszag.
        /// </summary>
        private void btnPopupSzoC_Click(object sender, RoutedEventArgs e)
        {
            SzulorszagPopupVisible = false;
        }

        /// <summary>
        /// Copies the selected row's Allamkod into Szulorszag. This lookup is configured with
        /// Sorrend 3 in the constructor.
        /// </summary>
        private void SzulorszagVisszaAd()
        {
            if (szulorszwind.AllampRecords != null)
            {
                if (szulorszwind.AllampRecords.CurrentItem != null)
                {
                    m_DolgRecord.Szulorszag =
                    ((EditableAllampRecord)(szulorszwind.AllampRecords.CurrentItem)).Allamkod;
                    SzulorszagPopupVisible = false;
                }
            }
        }

        #endregion

        #region AllampPopup

        private bool m_AllampPopupVisible = false;
        private wind_allamp allampwind = null;

        /// <summary>
        /// Same guarded notification as the other popup flags.
        /// </summary>
        public bool AllampPopupVisible
        {
            get { return m_AllampPopupVisible; }
            set
            {
                if (m_AllampPopupVisible == value) return;

                m_AllampPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("AllampPopupVisible"));
            }
        }

        /// <summary>
        /// A double-click accepts the clicked citizenship row.
        /// </summary>
        private void AllampolgListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AllampVisszaAd();
        }

        /// <summary>
        /// Copies Allamkod of the current row into Allampolg. This uses the separate allampwind
        /// instance, so the citizenship choice never overwrites Szulorszag.
        /// </summary>
        private void AllampVisszaAd()
        {
            if (allampwind.AllampRecords != null)
            {
                if (allampwind.AllampRecords.CurrentItem != null)
                {
                    m_DolgRecord.Allampolg =
                    ((EditableAllampRecord)(allampwind.AllampRecords.CurrentItem)).Allamkod;
                    AllampPopupVisible = false;
                }
            }
        }

        /// <summary>
        /// Closes the other popups, then opens the citizenship list.
        /// </summary>
        private void tbAllamp_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            AllampPopupVisible = true;
            
        }

        /// <summary>
        /// Filters by AllampolgNev, while the selection stores the code into Allampolg.
        /// </summary>
        private void tbAllamp_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (allampwind != null)
            {
                allampwind.Keresett = m_DolgRecord.AllampolgNev;
            }
        }

        /// <summary>
        /// As with the birth country, Return or Tab accepts without a blank check.
        /// </summary>
        private void tbAllamp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                AllampVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                AllampPopupVisible = false;
            }
        }

        /// <summary>
        /// The OK button accepts the current row.
        /// </summary>
        private void btnPopupAllampK_Click(object sender, RoutedEventArgs e)
        {
            AllampVisszaAd();
        }

        /// <summary>
        /// The Cancel button closes without changing Allampolg.
        /// </summary>
        private void btnPopupAllampC_Click(object sender, RoutedEventArgs e)
        {
            AllampPopupVisible = false;
        }



        #endregion

        #region CimKozteruletJellegPopup

        private bool m_CimKozteruletJellegPopupVisible = false;
        private wind_kozterj cimkozterjwind = null;

        /// <summary>
        /// Same guarded notification as the other popup flags.
        /// </summary>
        public bool CimKozteruletJellegPopupVisible
        {
            get { return m_CimKozteruletJellegPopupVisible; }
            set
            {
                if (m_CimKozteruletJellegPopupVisible == value) return;

                m_CimKozteruletJellegPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CimKozteruletJellegPopupVisible"));
            }
        }

        /// <summary>
        /// A double-click accepts the clicked street-type row for the permanent address.
        /// </summary>
        private void CimKozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            CimKozterJellegVisszaAd();
        }

        /// <summary>
        /// Closes the other popups, then opens the permanent address street-type list.
        /// </summary>
        private void tbCimKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            CimKozteruletJellegPopupVisible = true;
        }

        /// <summary>
        /// Filters by the record's CimKozteruletJelleg.
        /// </summary>
        private void tbCimKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (cimkozterjwind != null)
            {
                cimkozterjwind.Keresett = m_DolgRecord.CimKozteruletJelleg;
            }
        }

        /// <summary>
        /// Return or Tab accepts only when the street type is not blank; Escape closes.
        /// </summary>
        private void tbCimKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgRecord.CimKozteruletJelleg))
                    CimKozterJellegVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                CimKozteruletJellegPopupVisible = false;
            }
        }

        /// <summary>
        /// The OK button accepts the current row.
        /// </summary>
        private void btnPopupKC_Click(object sender, RoutedEventArgs e)
        {
            CimKozterJellegVisszaAd();
        }

        /// <summary>
        /// The Cancel button closes without changing the street type.
        /// </summary>
        private void btnPopupCC_Click(object sender, RoutedEventArgs e)
        {
            CimKozteruletJellegPopupVisible = false;
        }

        /// <summary>
        /// Stores the selected KozterMegnev as text in CimKozteruletJelleg, the same property the
        /// filter reads.
        /// </summary>
        private void CimKozterJellegVisszaAd()
        {
            if (cimkozterjwind.KozterjRecords != null)
            {
                if (cimkozterjwind.KozterjRecords.CurrentItem != null)
                {
                    m_DolgRecord.CimKozteruletJelleg =
                    ((EditableKozterjRecord)(cimkozterjwind.KozterjRecords.CurrentItem)).KozterMegnev;
                    CimKozteruletJellegPopupVisible = false;
                }
            }
        }

        #endregion

        #region IdeigCimKozteruletJellegPopup

        private bool m_IdeigCimKozteruletJellegPopupVisible = false;
        private wind_kozterj ideigkozterjwind = null;

        /// <summary>
        /// Same guarded notification as the other popup flags.
        /// </summary>
        public bool IdeigCimKozteruletJellegPopupVisible
        {
            get { return m_IdeigCimKozteruletJellegPopupVisible; }
            set
            {
                if (m_IdeigCimKozteruletJellegPopupVisible == value) return;

                m_IdeigCimKozteruletJellegPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IdeigCimKozteruletJellegPopupVisible"));
            }
        }

        /// <summary>
        /// A double-click accepts the clicked street-type row for the temporary address.
        /// </summary>
        private void IdeigCimKozterjListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IdeigCimKozterJellegVisszaAd();
        }

        /// <summary>
        /// Same flow as the permanent address, but on its own wind_kozterj instance, so the two
        /// lookups keep separate filters and current rows.
        /// </summary>
        private void tbIdeigCimKozteruletJelleg_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            IdeigCimKozteruletJellegPopupVisible = true;
        }

        /// <summary>
        /// Filters by IdeigCimKozteruletJelleg.
        /// </summary>
        private void tbIdeigCimKozteruletJelleg_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (ideigkozterjwind != null)
            {
                ideigkozterjwind.Keresett = m_DolgRecord.IdeigCimKozteruletJelleg;
            }
        }

        /// <summary>
        /// Return or Tab accepts only when the temporary street type is not blank.
        /// </summary>
        private void tbIdeigCimKozteruletJelleg_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgRecord.IdeigCimKozteruletJelleg))
                    IdeigCimKozterJellegVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                IdeigCimKozteruletJellegPopupVisible = false;
            }
        }

        /// <summary>
        /// The OK button accepts the current row.
        /// </summary>
        private void btnPopupKi_Click(object sender, RoutedEventArgs e)
        {
            IdeigCimKozterJellegVisszaAd();
        }

        /// <summary>
        /// The Cancel button closes without changing the temporary street type.
        /// </summary>
        private void btnPopupCi_Click(object sender, RoutedEventArgs e)
        {
            IdeigCimKozteruletJellegPopupVisible = false;
        }

        /// <summary>
        /// Stores KozterMegnev of the current row into IdeigCimKozteruletJelleg.
        /// </summary>
        private void IdeigCimKozterJellegVisszaAd()
        {
            if (ideigkozterjwind.KozterjRecords != null)
            {
                if (ideigkozterjwind.KozterjRecords.CurrentItem != null)
                {
                    m_DolgRecord.IdeigCimKozteruletJelleg =
                    ((EditableKozterjRecord)(ideigkozterjwind.KozterjRecords.CurrentItem)).KozterMegnev;
                    IdeigCimKozteruletJellegPopupVisible = false;
                }
            }
        }
        #endregion

        #region FeorPopup
        private bool m_FeorPopupVisible = false;
        private wind_feor feorwind = null;

        /// <summary>
        /// Same guarded notification as the other popup flags.
        /// </summary>
        public bool FeorPopupVisible
        {
            get { return m_FeorPopupVisible; }
            set
            {
                if (m_FeorPopupVisible == value) return;

                m_FeorPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FeorPopupVisible"));
            }
        }

        /// <summary>
        /// Both FEOR text boxes end here: whichever field was used, the selected row's FeorKod is
        /// stored.
        /// </summary>
        private void FeorVisszaAd()
        {
            if (feorwind.FeorRecords != null)
            {
                if (feorwind.FeorRecords.CurrentItem != null)
                {
                    m_DolgRecord.FeorKod =
                    ((EditableFeorRecord)(feorwind.FeorRecords.CurrentItem)).FeorKod;
                    FeorPopupVisible = false;
                }
            }
        }

        /// <summary>
        /// A double-click accepts the clicked row.
        /// </summary>
        private void FeorListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FeorVisszaAd();
        }

        /// <summary>
        /// Sets Sorrend 1 for the code box (the name box sets 0), so the shared lookup is
        /// reconfigured each time focus moves between the two. The filter is seeded with the
        /// current code.
        /// </summary>
        private void tbFeor_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            feorwind.Sorrend = 1;
            feorwind.Keresett = m_DolgRecord.FeorKod;
            FeorPopupVisible = true;
            
        }

        /// <summary>
        /// Typing in the code box filters by FeorKod.
        /// </summary>
        private void tbFeor_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (feorwind != null)
            {
                feorwind.Keresett = m_DolgRecord.FeorKod;
            }
        }

        /// <summary>
        /// Return or Tab accepts only when FeorKod is not blank.
        /// </summary>
        private void tbFeor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!string.IsNullOrWhiteSpace(DolgRecord.FeorKod))
                    FeorVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                FeorPopupVisible = false;
            }
        }

        /// <summary>
        /// The OK button accepts the current row.
        /// </summary>
        private void btnPopupFK_Click(object sender, RoutedEventArgs e)
        {
            FeorVisszaAd();
        }

        /// <summary>
        /// The Cancel button closes without changing FeorKod.
        /// </summary>
        private void btnPopupFC_Click(object sender, RoutedEventArgs e)
        {
            FeorPopupVisible = false;
        }

        /// <summary>
        /// Sets Sorrend to 0 but does not reseed Keresett, so the filter keeps whatever the last
        /// text change left.
        /// </summary>
        private void tbFeorNev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            feorwind.Sorrend = 0;
            FeorPopupVisible = true;
            
        }

        /// <summary>
        /// Filters by FeorNev. The code box filters by FeorKod, and both write the same Keresett of
        /// one lookup.
        /// </summary>
        private void tbFeorNev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (feorwind != null)
            {
                feorwind.Keresett = m_DolgRecord.FeorNev;
            }
        }

        /// <summary>
        /// Return or Tab accepts only when FeorNev is not blank; the stored value is still FeorKod.
        /// </summary>
        private void tbFeorNev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if(!string.IsNullOrWhiteSpace(DolgRecord.FeorNev))
                FeorVisszaAd();
            }
            else if (Key.Escape == e.Key)
            {
                FeorPopupVisible = false;
            }
        }

        #endregion

        /// <summary>
        /// Unlike the popup flags, this raises PropertyChanged on every set, even when the value is
        /// unchanged.
        /// </summary>
        public String WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }

            set
            {
                m_WindowTitle = value;

                // Notify anyone who cares that the data changed
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        /// <summary>
        /// Computed from m_ErrorCount and has no setter, so Validation_Error raises its
        /// notification. Example: two errors added and one removed leave the count at 1 and
        /// Tarolhat false.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        /// <summary>
        /// Raises a notification on every assignment, so bindings into the record reconnect when it
        /// is replaced.
        /// </summary>
        public EditableUjDolgozoRecord DolgRecord
        {
            get
            {
                return m_DolgRecord;
            }

            set
            {
                m_DolgRecord = value;

                // Notify anyone who cares that the data changed
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("DolgRecord"));
            }
        }

        /// <summary>
        /// Any action other than Added counts as a removal.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Count the number of errors that are raised or cleared so that
            // we can provide a simple property that tells us whether the data
            // is Valid.
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            // Announced after each change so that controls bound to Tarolhat re-evaluate.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // DolgRecord.IsValid decides whether anything is written; it is separate from
            // Tarolhat, which only counts binding errors. Invalid data shows an error box and
            // nothing is stored.
            if(DolgRecord.IsValid())
            {
                // ok tracks only the two leading writes, the employee and the employment. Failures
                // of later dependent writes are collected in hibauzenetek and do not stop the
                // remaining steps.
                bool ok = true;
                int dolgkod = 0, alkod = 0;
                string uzenet = string.Empty;
                List<string> hibauzenetek = new List<string>();
                string strhibak = string.Empty;
                List<int> gyerekidk = new List<int>();
                // The provider converts the addresses and the other details to XML strings and
                // stores them on DolgozoAdat before the employee write, because DolgozoMuv
                // receives only that object.
                DolgRecord.DolgozoAdat.lakcim = dbclient.CimXmlbe(DolgRecord.Lakcim);
                DolgRecord.DolgozoAdat.ideigleneslakcim = dbclient.CimXmlbe(DolgRecord.IdeiglenesLakcim);
                DolgRecord.DolgozoAdat.dolg_egyeb = dbclient.DolgEgyebAdatXmlbe(DolgRecord.DolgEgyeb);

                // A null title is replaced by an empty string before writing.
                if (DolgRecord.DolgozoAdat.titulus == null)
                {
                    DolgRecord.DolgozoAdat.titulus = string.Empty;
                }

                // Mode 0 is passed to every write here except the leave write further down, which
                // picks 0 or 1. On failure uzenet receives the text that is shown at the end.
                ok = dbclient.DolgozoMuv(DolgRecord.DolgozoAdat, 0, ref uzenet);

                if (ok)
                {
                    // dolg_kod is read back from the object just written and keys every dependent
                    // record below.
                    dolgkod = DolgRecord.DolgozoAdat.dolg_kod;
                    // RogzitAlkmodot gates the employment and wage, schooling, place of work,
                    // family tax credit, disability, Kedvez entries and leave. Qualification,
                    // pension data and relatives are written either way.
                    if (DolgRecord.RogzitAlkmodot)
                    {
                        DolgRecord.DolgalkAdat.dolg_kod = dolgkod;
                        // Weekly hours of 40 or more give dolg_alk_tr 0; anything less gives 1.
                        // For example, 40 gives 0 and 20 gives 1.
                        if (DolgRecord.Hetiora >= 40)
                        {
                            DolgRecord.DolgalkAdat.dolg_alk_tr = 0;
                        }
                        else
                        {
                            DolgRecord.DolgalkAdat.dolg_alk_tr = 1;
                        }
                        // When alk_azon is "X", alkmin_kod is set to "120" before the write; other
                        // values keep what the record holds.
                        if (DolgRecord.DolgalkAdat.alk_azon == "X")
                        {
                            DolgRecord.DolgalkAdat.alkmin_kod = "120";
                        }
                        // A failed employment write sets ok to false, which skips every later step
                        // and shows uzenet. The employee row written above is not removed here.
                        ok = dbclient.DolgAlkMuv(DolgRecord.DolgalkAdat, 0, ref uzenet);
                        if (ok)
                        {
                            // The new employment id is read back and links the wage, place of work
                            // and leave records.
                            alkod = DolgRecord.DolgalkAdat.dolg_alk_id;
                            if (ok)
                            {
                                // A wage is written only when ber holds a value other than 0. A
                                // null ber compares unequal to 0, so the second test is what
                                // excludes it.
                                if (DolgRecord.BesberAdat.ber != 0 && DolgRecord.BesberAdat.ber != null)
                                {
                                    DolgRecord.BesberAdat.dolg_alk_id = alkod;
                                    // DolgAlkBelep must hold a value here and wherever .Value is
                                    // read below. A null start date throws
                                    // InvalidOperationException.
                                    DolgRecord.BesberAdat.kezd_dat = DolgRecord.DolgAlkBelep.Value;
                                    strhibak = string.Empty;
                                    if (!dbclient.BesberMuv(DolgRecord.BesberAdat, 0, ref strhibak))
                                    {
                                        hibauzenetek.Add("Nem sikerült a besorolási bér rögzítése:" + strhibak);
                                    }
                                }
                            }
                        }
                    }
                    // Runs only after the employee and, when requested, the employment were
                    // written.
                    if (ok)
                    {
                        strhibak = string.Empty;
                        DolgRecord.SzakkepzettsegAdat.dolg_kod = dolgkod;

                        // The qualification record is written for every new employee, whatever
                        // RogzitAlkmodot is.
                        if (!dbclient.DolgSzakkMuv(DolgRecord.SzakkepzettsegAdat, 0,
                           ref strhibak))
                        {
                            hibauzenetek.Add("Nem sikerült a szakképzettség rögzítése:" + strhibak);
                        }
                        if (DolgRecord.RogzitAlkmodot)
                        {
                            strhibak = string.Empty;
                            DolgRecord.IskolaivegzettsegAdat.dolg_kod = dolgkod;
                            DolgRecord.IskolaivegzettsegAdat.erv_kezd = DolgRecord.DolgAlkBelep.Value;
                            // Maps isk_veg to isk_veg_KSH: 3 and 4 share 31, and 5 and 7 share 40.
                            // A value outside 1 to 9 leaves isk_veg_KSH as the record already had
                            // it. Example: isk_veg 6 gives 32.
                            switch (DolgRecord.IskolaivegzettsegAdat.isk_veg)
                            {
                                case 1:
                                    DolgRecord.IskolaivegzettsegAdat.isk_veg_KSH = 10;
                                    break;
                                case 2:
                                    DolgRecord.IskolaivegzettsegAdat.isk_veg_KSH = 20;
                                    break;
                                case 3:
                                case 4:
                                    DolgRecord.IskolaivegzettsegAdat.isk_veg_KSH = 31;
                                    break;
                                case 6:
                                    DolgRecord.IskolaivegzettsegAdat.isk_veg_KSH = 32;
                                    break;
                                case 5:
                                case 7:
                                    DolgRecord.IskolaivegzettsegAdat.isk_veg_KSH = 40;
                                    break;
                                case 8:
                                    DolgRecord.IskolaivegzettsegAdat.isk_veg_KSH = 60;
                                    break;
                                case 9:
                                    DolgRecord.IskolaivegzettsegAdat.isk_veg_KSH = 70;
                                    break;
                            }
                            if (!dbclient.DolgIskVegMuv(DolgRecord.IskolaivegzettsegAdat, 0,
                               ref strhibak))
                            {
                                hibauzenetek.Add("Nem sikerült az iskolai végzettség rögzítése:" + strhibak);
                            }
                        }

                        // Pension data is written only when the flag is set and a start date is
                        // given.
                        if (DolgRecord.NyugdijasIgen && DolgRecord.NyugdijKezd != null)
                        {
                            DolgRecord.NyugdijasAdat.dolg_kod = dolgkod;
                            DolgRecord.NyugdijasAdat.dny_naptol = DolgRecord.NyugdijKezd.Value;
                            strhibak = string.Empty;
                            if (!dbclient.DolgNyugMuv(DolgRecord.NyugdijasAdat, 0, ref strhibak))
                            {
                                hibauzenetek.Add("Nem sikerült a nyugdíjas adatok rögzítése:" + strhibak);
                            }
                        }

                        if (DolgRecord.RogzitAlkmodot)
                        {
                            // The place of work is handled only when text was entered. An id of 0
                            // makes the code ask whether to store the text as a new site.
                            if (!string.IsNullOrWhiteSpace(DolgRecord.MunkavegzesHelye))
                            {
                                if (DolgRecord.MunkavegzesHelyeAdat.telephely_id == 0)
                                {
                                    if (MessageBox.Show("A munkavégzés helye nem szerepel a telephelyek között. Szeretné rögzíteni új telephelyként?",
                                       "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                                    {
                                        Telephely telep = new Telephely();
                                        telep.telephely_nev = DolgRecord.MunkavegzesHelye;
                                        strhibak = string.Empty;
                                        // TelephelyMuv returns the new id, and a value above 0
                                        // counts as success. If the user declines, the id stays 0
                                        // and the link below is skipped.
                                        DolgRecord.MunkavegzesHelyeAdat.telephely_id = dbclient.TelephelyMuv(telep, 0,
                                           ref strhibak);
                                        if (!(DolgRecord.MunkavegzesHelyeAdat.telephely_id > 0))
                                        {
                                            hibauzenetek.Add("Nem sikerült a telephely rögzítése:" + strhibak);
                                        }
                                    }
                                }
                                // Links the site to the new employment from the start date.
                                if (DolgRecord.MunkavegzesHelyeAdat.telephely_id > 0)
                                {
                                    DolgRecord.MunkavegzesHelyeAdat.dolg_alk_id = alkod;
                                    DolgRecord.MunkavegzesHelyeAdat.erv_kezd = DolgRecord.DolgAlkBelep.Value;
                                    strhibak = string.Empty;
                                    if (!dbclient.MunkVegHelyMuv(DolgRecord.MunkavegzesHelyeAdat, 0,
                                       ref strhibak))
                                    {
                                        hibauzenetek.Add("Nem sikerült a munkavégzés helyének rögzítése:" + strhibak);
                                    }
                                }
                            }
                        }


                        // Creates a placeholder spouse relative for the Hazkedv record to point
                        // at. On success a reminder to complete the spouse's data is added to
                        // hibauzenetek, so the problems window is shown instead of the success
                        // box.
                        if (DolgRecord.IfjuHazasIgen)
                        {
                            Hozzat hozz = new Hozzat();
                            hozz.dolg_kod = dolgkod;
                            hozz.hozzat_vezeteknev = "Házastárs";
                            hozz.hozzat_utonev1 = string.Empty;
                            hozz.hozzat_tipus = 3; // házastárs
                            strhibak = string.Empty;
                            if (!dbclient.HozzatartozoMuv(hozz, 0, ref strhibak))
                            {
                                hibauzenetek.Add("Nem sikerült a házastárs rögzítése:" + strhibak);
                            }
                            else
                            {
                                hibauzenetek.Add("Az ifjú házaskedvezmény érvényesítéséhez kérjük adja meg a házastárs pontos adatait a hozzátartozók fülön");
                                Hazkedv kedv = new Hazkedv();
                                kedv.dolg_kod = dolgkod;
                                // hozzat_azon is read back from the relative just written. Hazkedv
                                // is attempted only when that write succeeded.
                                kedv.hozzat_azon = hozz.hozzat_azon;
                                kedv.hkedv_tol = DolgRecord.DolgAlkBelep.Value;
                                if (!dbclient.HazkedvMuv(kedv, 0, ref strhibak))
                                {
                                    hibauzenetek.Add("Nem sikerült az ifjú házas kedveznény rögzítése:" + strhibak);
                                }

                            }
                        }

                        // A negative GyerekekSzama skips the children, AnyaKedv and the family tax
                        // credit; 0 skips only the loop. Example: 3 creates relatives named
                        // Gyerek1, Gyerek2 and Gyerek3, adds one reminder per success and collects
                        // their ids.
                        if (DolgRecord.GyerekekSzama >= 0)
                        {
                            for (int i = 1; i <= DolgRecord.GyerekekSzama; i++)
                            {
                                Hozzat hozz = new Hozzat();
                                hozz.dolg_kod = dolgkod;
                                hozz.hozzat_vezeteknev = "Gyerek" + i.ToString();
                                hozz.hozzat_utonev1 = string.Empty;
                                hozz.hozzat_tipus = 0; // gyerek
                                strhibak = string.Empty;
                                if (!dbclient.HozzatartozoMuv(hozz, 0, ref strhibak))
                                {
                                    hibauzenetek.Add("Nem sikerült a gyerek rögzítése:" + strhibak);
                                }
                                else
                                {
                                    hibauzenetek.Add("A gyerekek után járó szabadság és a családi adókedvezmény igénybevételéhez kérjük adja meg a gyerekek pontos adatait pontos adatait a hozzátartozók fülön");
                                    gyerekidk.Add(hozz.hozzat_azon);
                                }

                            }
                            // With 4 or more children, an AnyaKedv record is written and each
                            // collected child id is linked to it. Children whose write failed are
                            // not in gyerekidk, so they are not linked.
                            if (DolgRecord.GyerekekSzama >= 4)
                            {
                                AnyaKedv anya = new AnyaKedv();
                                anya.dolg_kod = dolgkod;
                                anya.akedv_tol = DolgRecord.DolgAlkBelep.Value;
                                strhibak = string.Empty;
                                if (!dbclient.AnyakedvMuv(anya, 0, ref strhibak))
                                {
                                    hibauzenetek.Add("Nem sikerült a négy gyerekes anyák kedvezményének rögzítése:" + strhibak);
                                }
                                else
                                {
                                    foreach (int gyid in gyerekidk)
                                    {
                                        AnyaGyerek ag = new AnyaGyerek();
                                        ag.dolg_kod = dolgkod;
                                        ag.hozzat_azon = gyid;
                                        ag.anyakedv_azon = anya.anyakedv_azon;
                                        if (!dbclient.AnyaGyerekMuv(ag, 0, ref strhibak))
                                        {
                                            hibauzenetek.Add("Nem sikerült a gyerekek hozzárendelése a négy gyerekes anyák kedvezményéhez:" + strhibak);
                                        }
                                    }

                                }
                            }
                            if (DolgRecord.RogzitAlkmodot)
                            {
                                // On success the message added is a reminder, so it too makes the
                                // problems window appear.
                                if (DolgRecord.CsaladiKedvezmenyIgen)
                                {
                                    Adokedv ak = new Adokedv();
                                    ak.dolg_kod = dolgkod;
                                    ak.akedv_tol = DolgRecord.DolgAlkBelep.Value;
                                    if (!dbclient.AdokedvMuv(ak, 0, ref strhibak))
                                    {
                                        hibauzenetek.Add("Nem sikerült a családi adókedvezmény rögzítése:" + strhibak);
                                    }
                                    else
                                    {
                                        hibauzenetek.Add("Kérjük adja meg a családi kedvezmény igénybevételéhez szükséges adatokat a családi kedvezmény fülön");
                                    }
                                }
                            }
                        }

                        if (DolgRecord.RogzitAlkmodot)
                        {
                            // As with the family tax credit, success adds a reminder to
                            // hibauzenetek.
                            if (DolgRecord.SulyosFogyatekosIgen)
                            {
                                SulyosFogy sf = new SulyosFogy();
                                sf.dolg_kod = dolgkod;
                                sf.sfogy_tol = DolgRecord.DolgAlkBelep.Value;
                                if (!dbclient.SulyosFogyMuv(sf, 0, ref strhibak))
                                {
                                    hibauzenetek.Add("Nem sikerült a súlyos fogyatékosság rögzítése:" + strhibak);
                                }
                                else
                                {
                                    hibauzenetek.Add("Kérjük adja meg a súlyos fogyatékosság adatait a Súlyos fogyatékosság fülön");
                                }
                            }
                        }

                        if (DolgRecord.RogzitAlkmodot)
                        {
                            // Each Kedvez entry is its own record. The three blocks differ only in
                            // their condition and type code.
                            if (DolgRecord.SzakkepzettsegNem)
                            {
                                Kedvez kedv = new Kedvez();
                                kedv.dolg_kod = dolgkod;
                                kedv.kedvez_kezddat = DolgRecord.DolgAlkBelep.Value;
                                kedv.kedvez_tipus = 8; // szakképzettség nem feltétel
                                if (!dbclient.KedvezMuv(kedv, 0, ref strhibak))
                                {
                                    hibauzenetek.Add("Nem sikerült a szakképzettséget nem igénylő munkakör kedvezményének rögzítése:" + strhibak);
                                }
                            }
                        }
                        if (DolgRecord.RogzitAlkmodot)
                        {
                            // SzochoKezdvezmenyreJogosult selects at most one of the two entries:
                            // 1 writes type 25 and 2 writes type 27. Any other value writes
                            // neither.
                            if (DolgRecord.SzochoKezdvezmenyreJogosult == 1)
                            {
                                Kedvez kedv = new Kedvez();
                                kedv.dolg_kod = dolgkod;
                                kedv.kedvez_kezddat = DolgRecord.DolgAlkBelep.Value;
                                kedv.kedvez_tipus = 25; // 3 vagy több gyermekes, munkaerőpiacra lépő
                                if (!dbclient.KedvezMuv(kedv, 0, ref strhibak))
                                {
                                    hibauzenetek.Add("Nem sikerült a 3 vagy több gyermekes, munkaerőpiacra lépő kedvezményének rögzítése:" + strhibak);
                                }
                            }
                        }
                        if (DolgRecord.RogzitAlkmodot)
                        {
                            if (DolgRecord.SzochoKezdvezmenyreJogosult == 2)
                            {
                                Kedvez kedv = new Kedvez();
                                kedv.dolg_kod = dolgkod;
                                kedv.kedvez_kezddat = DolgRecord.DolgAlkBelep.Value;
                                kedv.kedvez_tipus = 27; // megváltozott munkaképességű
                                if (!dbclient.KedvezMuv(kedv, 0, ref strhibak))
                                {
                                    hibauzenetek.Add("Nem sikerült a megváltozott munkaképességű kedvezményének rögzítése:" + strhibak);
                                }
                            }
                        }
                        if (DolgRecord.RogzitAlkmodot)
                        {
                            // Leave is created unless AlkAzon appears in
                            // prgvar.NemkellSzabadsagotLetrehozni.
                            if (!prgvar.NemkellSzabadsagotLetrehozni.Contains(DolgRecord.AlkAzon))
                            {
                                DolgAlkSzabadsag alkadat = new DolgAlkSzabadsag();
                                alkadat.DolgAlkId = alkod; ;
                                alkadat.DolgAlkBelep = DolgRecord.DolgAlkBelep;
                                alkadat.DolgAlkKilep = null;
                                // Leave is computed for the calendar year of the start date. The
                                // provider also returns the counted days and the unpaid days
                                // through ref parameters, and both are narrowed to short.
                                short jelenev = (short)(DolgRecord.DolgAlkBelep.Value.Year);
                                int figyelembevettnapok = 0;
                                int feletinaptol = 0;
                                alkadat.Szabadsagok = dbclient.DolgalkSzabadsagSzamol(alkod, jelenev,
                                    ref figyelembevettnapok, ref feletinaptol, false);
                                alkadat.FigyelembevettNapok = (short)figyelembevettnapok;
                                alkadat.FizetesNelkuliNapok = (short)feletinaptol;
                                foreach (SzabadsagSeged item in alkadat.Szabadsagok)
                                {
                                    // Only entries whose Rogzitett differs from Aranyos are
                                    // written, and the Aranyos value is stored. The mode is 1 when
                                    // a row for this employment, year and type already exists,
                                    // else 0. Example: Rogzitett 0 and Aranyos 12 with no existing
                                    // row writes 12 with mode 0.
                                    if(item.Rogzitett != item.Aranyos)
                                    {
                                        Szab sz = new Szab();
                                        sz.dolg_alk_id = alkadat.DolgAlkId;
                                        sz.ev = jelenev;
                                        sz.szabtip_azon = item.SzabtipKod;
                                        sz.szab_nap = (short)item.Aranyos;
                                        bool er = dbclient.DolgSzabExists(alkadat.DolgAlkId, jelenev, item.SzabtipKod);
                                        strhibak = string.Empty;
                                        if (!dbclient.SzabMuv(sz, er ? (short)1 : (short)0, ref strhibak))
                                        {
                                            hibauzenetek.Add("Nem sikerült a szabadság napok rögzítése:" + strhibak);
                                        }
                                    }

                                }
                                // Type "04" days are computed for prgvar.Aktidoszak_id rather than
                                // the start-date year. They are written only when nonzero, with
                                // mode 0.
                                short beteg = dbclient.SzabadsagNapSzamol(alkod, prgvar.Aktidoszak_id, "04");
                                if (beteg != 0)
                                {
                                    Szab szb = new Szab();
                                    szb.dolg_alk_id = alkod;
                                    szb.ev = prgvar.Aktidoszak_id;
                                    szb.szabtip_azon = "04";
                                    szb.szab_nap = beteg;
                                    strhibak = string.Empty;
                                    if (!dbclient.SzabMuv(szb, 0, ref strhibak))
                                    {
                                        hibauzenetek.Add("Nem sikerült a betegszabadság napok rögzítése:" + strhibak);
                                    }
                                }
                            }
                        }

                    }
                    // When every write succeeded and nothing was collected, a success box is shown
                    // and DialogResult true closes the dialog.
                    if (ok && hibauzenetek.Count == 0)
                    {
                        MessageBox.Show(this, "Az adatok tárolása sikeresen megtörtént","Információ",
                           MessageBoxButton.OK,MessageBoxImage.Information);
                        DialogResult = true;
                    }
                    else if (ok)
                    {
                        // Otherwise the collected failures and reminders are listed in a
                        // HibauzWindow owned by this dialog. The dialog still closes with true
                        // because the employee was stored.
                        HibauzWindow hibau = new HibauzWindow();
                        hibau.Owner = Window.GetWindow(this);
                        hibau.WindowTitle = "A dolgozó adatainak rögzítése közben felmerült problémák";
                        hibau.Hibauzenetek = hibauzenetek;
                        hibau.ShowDialog();
                        DialogResult = true;
                    }
                }

                // ok is false only when DolgozoMuv or DolgAlkMuv failed. The dialog then stays
                // open and shows uzenet.
                if (!ok)
                {
                    MessageBox.Show(this, uzenet, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Hibás adatok!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // Calls CancelEdit on the record, then closes with DialogResult false.
            DolgRecord.CancelEdit();
            DialogResult = false;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports Key.System in e.Key and the real key in SystemKey, hence
            // the switch on SystemKey. Modifiers must equal Alt exactly, so Ctrl+Alt+T does
            // nothing.
            if(e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch(e.SystemKey)
                {
                    case Key.T:
                        // Alt+T saves only while Tarolhat is true. Raising ClickEvent runs
                        // TarolButton_Click just as a mouse click would.
                        if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        // Alt+S cancels through MegsemButton's Click handler.
                        MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by pressing the left button on any area whose element
            // does not handle the press.
            this.MouseLeftButtonDown += delegate
            {
                this.DragMove();
            };
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Calls Dispose(true) and suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Undoes what the constructor and Adatlap_Loaded attached, and runs once because of the
        /// disposed flag. Removing handlers with new delegate instances works because delegate
        /// equality compares target and method.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
            }

            // Only windows found on load received handlers, so the same null checks apply here.
            if (w != null)
            {
                w.LocationChanged -= new EventHandler(w_LocationChanged);
                w.SizeChanged -= new SizeChangedEventHandler(w_SizeChanged);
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
            if (wsz != null)
            {
                wsz.LocationChanged -= new EventHandler(wsz_LocationChanged);
                wsz.SizeChanged -= new SizeChangedEventHandler(wsz_SizeChanged);
            }
            if (wa != null)
            {
                wa.LocationChanged -= new EventHandler(wa_LocationChanged);
                wa.SizeChanged -= new SizeChangedEventHandler(wa_SizeChanged);
            }
            if (wf != null)
            {
                wf.LocationChanged -= new EventHandler(wf_LocationChanged);
                wf.SizeChanged -= new SizeChangedEventHandler(wf_SizeChanged);
            }
            if (walkmod != null)
            {
                walkmod.LocationChanged -= new EventHandler(walkmod_LocationChanged);
                walkmod.SizeChanged -= new SizeChangedEventHandler(walkmod_SizeChanged);
            }
            if (wt != null)
            {
                wt.LocationChanged -= new EventHandler(wt_LocationChanged);
                wt.SizeChanged -= new SizeChangedEventHandler(wt_SizeChanged);
            }
            // Detaches each grid's double-click and drops the lookup. The ...VisszaAd methods and
            // several focus handlers use these fields, so Dispose must come after the dialog has
            // closed.
            tituluswind.TitulusListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(TitulusListDataGrid_MouseDoubleClick);
            tituluswind = null;
            szulorszwind.AllampListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(SzulorzsagListDataGrid_MouseDoubleClick);
            szulorszwind = null;
            allampwind.AllampListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(AllampolgListDataGrid_MouseDoubleClick);
            allampwind = null;
            cimkozterjwind.KozterjListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(CimKozterjListDataGrid_MouseDoubleClick);
            cimkozterjwind = null;
            ideigkozterjwind.KozterjListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(IdeigCimKozterjListDataGrid_MouseDoubleClick);
            ideigkozterjwind = null;
            feorwind.FeorListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(FeorListDataGrid_MouseDoubleClick);
            feorwind = null;
            alkmodwind.AlkmodListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(AlkmodListDataGrid_MouseDoubleClick);
            alkmodwind = null;
            telephelywind.TelephelyListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(TelephelyListDataGrid_MouseDoubleClick);
            telephelywind = null;
            // Clearing PropertyChanged drops every subscriber to this window's notifications.
            PropertyChanged = null;
            // Removes the lookup controls from their panels so they no longer belong to this
            // window's tree.
            st.Children.Clear();
            stc.Children.Clear();
            sti.Children.Clear();
            stSzulorsz.Children.Clear();
            stAllamp.Children.Clear();
            stFeor.Children.Clear();
            stAlkmod.Children.Clear();
            stTelephely.Children.Clear();
            PreviewKeyDown -= new KeyEventHandler(Window_PreviewKeyDown);
            disposed = true;
        }

        #endregion






    }
}
