/*
 * A window that lists the allowance records of one assignment (m_BeosztAzon) on one date and has
 * an inline editor for them. Incoming BeosztasPotlek items are wrapped into an
 * ObservableCollection and exposed through its default ICollectionView, and the grid's current
 * item drives BeosztasPotlekRecord. New and modify start an edit on the editor record, save
 * commits it and appends new records to the collection, and cancel reverts it. An embedded
 * wind_jogcimValaszt picker sits in a popup: the two jogcím text boxes open it and feed it search
 * text, and Enter, Tab, double-click or a button copy its current JogcimKod into the editor
 * record. Subscriptions on the application, the host window and the picker are removed in Closed
 * and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.Linq;
using berdotnet;

namespace berdotnet
{
    public partial class BeosztasPotlekPopup : Window, INotifyPropertyChanged, IDisposable
    {
        private string m_WindowTitle = "";
        private berdataprovider dbclient = null;
        /// <summary>
        /// Default view over m_BeosztasPotlekRecords. Its CurrentItem is what modify, delete and
        /// grid selection read.
        /// </summary>
        private ICollectionView m_BeosztasPotlekRecordsView = null;
        private ObservableCollection<EditableBeosztasPotlekRecord>  m_BeosztasPotlekRecords;
        /// <summary>
        /// The record shown in the editor: either a fresh record not yet in the list, or the list's
        /// current item edited in place.
        /// </summary>
        private EditableBeosztasPotlekRecord m_BeosztasPotlekRecord = null;
        /// <summary>
        /// Count of binding validation errors currently active, kept the same way as in the other
        /// popups; Tarolhat is true only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_InEditMode = false;
        /// <summary>
        /// Assignment id and date given to every new record this window creates.
        /// </summary>
        private int m_BeosztAzon = 0;
        private DateTime m_Datum;
        private bool m_JogcimPopupVisible = false;
        /// <summary>
        /// Picker control created once in the constructor and hosted in stJogcim; Dispose detaches
        /// it and sets this field to null.
        /// </summary>
        private wind_jogcimValaszt jogcimwind = null;
        private bool disposed = false;
        /// <summary>
        /// Window that contains tbJogcimkod, captured in Loaded so that Dispose can detach the move
        /// and resize handlers.
        /// </summary>
        private Window wj;

        public event PropertyChangedEventHandler PropertyChanged;

        public BeosztasPotlekPopup(berdataprovider DBClient, int beosztazon, DateTime Datum, List<BeosztasPotlek> potlekok)
        {
            InitializeComponent();

            this.DataContext = this;

            dbclient = DBClient;
            m_BeosztAzon = beosztazon;
            m_Datum = Datum;
            // The picker is built for the year of the given date and for the munkaidő type.
            jogcimwind = new wind_jogcimValaszt(dbclient, m_Datum.Year, false, (int)daybeotipus.munkaidő);
            stJogcim.Children.Add(jogcimwind);
            // Double-clicking a row in the picker copies that jogcím into the editor record.
            jogcimwind.JogcimListDataGrid.MouseDoubleClick +=new MouseButtonEventHandler(JogcimListDataGrid_MouseDoubleClick);

            // The editor starts with a blank record that is not part of the list.
            BeosztasPotlekRecord = new EditableBeosztasPotlekRecord(dbclient, beosztazon, m_Datum);
            
            m_BeosztasPotlekRecords = new ObservableCollection<EditableBeosztasPotlekRecord>();
            // A null list simply leaves the collection empty.
            if (potlekok != null)
            {   
                foreach (BeosztasPotlek rec in potlekok)
                {
                    m_BeosztasPotlekRecords.Add(new EditableBeosztasPotlekRecord(dbclient, rec));
                }
            }

            // Setting the view through the property also notifies VanBeosztasPotlek, which depends
            // on the collection.
            BeosztasPotlekRecords = CollectionViewSource.GetDefaultView(m_BeosztasPotlekRecords);

            this.Loaded +=new RoutedEventHandler(BeosztasPotlekPopup_Loaded);
            // Hides the popup when the application loses focus; the handler is removed when the
            // window closes, so it does not keep this window referenced.
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);
            this.Closed += (s, e) => Application.Current.Deactivated -= new EventHandler(Current_Deactivated);
        }

        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }

        private void BeosztasPotlekPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself, so the host window's events are subscribed only on the
            // first Loaded.
            this.Loaded -= new RoutedEventHandler(BeosztasPotlekPopup_Loaded);

            wj = Window.GetWindow(tbJogcimkod);
            if (wj != null)
            {
                wj.LocationChanged += new EventHandler(wj_LocationChanged);
                wj.SizeChanged += new SizeChangedEventHandler(wj_SizeChanged);
            }
        }
        private void wj_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Changing the offset by a tiny amount and back makes the popup recompute its
            // position. This keeps it attached to its text box after the host window is resized.
            double fHorizontalOffset = popupJogcim.HorizontalOffset;
            popupJogcim.HorizontalOffset = fHorizontalOffset + 0.01;
            popupJogcim.HorizontalOffset = fHorizontalOffset;
        }

        private void wj_LocationChanged(object sender, EventArgs e)
        {
            // Same nudge after the host window moves, since an open popup otherwise stays where it
            // was on screen.
            double fHorizontalOffset = popupJogcim.HorizontalOffset;
            popupJogcim.HorizontalOffset = fHorizontalOffset + 0.01;
            popupJogcim.HorizontalOffset = fHorizontalOffset;
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public ICollectionView BeosztasPotlekRecords
        {
            get { return m_BeosztasPotlekRecordsView; }
            set
            {
                m_BeosztasPotlekRecordsView = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("BeosztasPotlekRecords"));
                    // VanBeosztasPotlek is derived from the collection, so replacing the view
                    // refreshes it too.
                    this.PropertyChanged(this, new PropertyChangedEventArgs("VanBeosztasPotlek"));
                }
            }
        }

        public bool InEditMode
        {
            get { return m_InEditMode; }
            set
            {
                // Returning on an unchanged value avoids redundant change notifications.
                if (m_InEditMode == value)
                    return;

                m_InEditMode = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("InEditMode"));
                }
            }
        }

        public EditableBeosztasPotlekRecord BeosztasPotlekRecord
        {
            get { return m_BeosztasPotlekRecord; }
            set
            {
                // The comparison is by reference, so selecting the record already shown raises
                // nothing.
                if (m_BeosztasPotlekRecord == value)
                    return;
                
                m_BeosztasPotlekRecord = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("BeosztasPotlekRecord"));
                }
            }
        }
        public bool VanBeosztasPotlek
        {
            get
            {
                if (m_BeosztasPotlekRecords == null)
                    return false;

                // False for both a missing and an empty collection; one record gives true.
                return m_BeosztasPotlekRecords.Count() > 0;
            }
        }
        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        private void UjPotlekButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record goes into the list only when TarolButton_Click accepts it.
            BeosztasPotlekRecord = new EditableBeosztasPotlekRecord(dbclient, m_BeosztAzon, m_Datum);
            BeosztasPotlekRecord.UjBeosztasPotlek = true;            
            BeosztasPotlekRecord.InEditMode = true;
            BeosztasPotlekRecord.BeginEdit();
            InEditMode = true;
        }
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {                        
            if (BeosztasPotlekRecords.CurrentItem != null)
            {
                // The selected record itself is edited, so the grid shows the changes live and
                // CancelEdit can restore them.
                BeosztasPotlekRecord = (EditableBeosztasPotlekRecord)BeosztasPotlekRecords.CurrentItem;

                BeosztasPotlekRecord.UjBeosztasPotlek = false;
                BeosztasPotlekRecord.InEditMode = true;
                BeosztasPotlekRecord.BeginEdit();

                InEditMode = true;
            }
        }
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (BeosztasPotlekRecords.CurrentItem != null)
            {
                // Deletion removes the record only from this window's collection, after an OK
                // confirmation.
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableBeosztasPotlekRecord r = (EditableBeosztasPotlekRecord)BeosztasPotlekRecords.CurrentItem;
                    m_BeosztasPotlekRecords.Remove(r);

                    if (PropertyChanged != null)
                    {
                        // The view is not replaced, so these notifications are what refresh
                        // bindings that depend on the list becoming empty.
                        this.PropertyChanged(this, new PropertyChangedEventArgs("BeosztasPotlekRecords"));
                        this.PropertyChanged(this, new PropertyChangedEventArgs("VanBeosztasPotlek"));
                    }
                }
            }                                
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void BeosztasPotlekListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the editor in step with the grid; with nothing selected the editor is bound to
            // null.
            if (BeosztasPotlekRecords.CurrentItem != null)
                BeosztasPotlekRecord = (EditableBeosztasPotlekRecord)BeosztasPotlekRecords.CurrentItem;
            else
                BeosztasPotlekRecord = null;
        }

        public bool JogcimPopupVisible
        {
            get { return m_JogcimPopupVisible; }
            set
            {
                if (m_JogcimPopupVisible == value)
                    return;

                m_JogcimPopupVisible = value;

                if (PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs("JogcimPopupVisible"));
            }
        }

        private void JogcimVisszaAd()
        {
            // Nothing happens unless the picker has loaded records and one of them is current; in
            // that case the popup simply stays open.
            if (jogcimwind.JogcimRecords != null)
            {  // ha nem null akkor fent vagyunk és tölve van
                if (jogcimwind.JogcimRecords.CurrentItem != null)
                {  // azaz van aktuálisan megjelenő jogcim rekord
                    // a beosztáspotlek objektumnak is tudatni kell, mert az view kötött
                    m_BeosztasPotlekRecord.JogcimKod = ((EditableJogcimRecord)jogcimwind.JogcimRecords.CurrentItem).JogcimKod;
                    JogcimPopupVisible = false;
                }
            }
        }

        private void JogcimListDataGrid_MouseDoubleClick(Object sender, MouseButtonEventArgs e)
        {
            JogcimVisszaAd();
        }

        private void tbJogcimkod_GotFocus(object sender, RoutedEventArgs e)
        {
            // Any other open popup is closed before the jogcím popup is shown.
            OsszesPopupLetilt();
            jogcimwind.Sorrend = 1; // kod szerint
            JogcimPopupVisible = true;
        }

        private void tbJogcimkod_TextChanged(object sender, TextChangedEventArgs e)
        {
            // What is typed into the code box becomes the picker's search text, using the record's
            // current JogcimKod.
            if (jogcimwind != null && m_BeosztasPotlekRecord != null)
            {
                jogcimwind.Keresett = m_BeosztasPotlekRecord.JogcimKod;
            }
        }
        private void tbJogcimkod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Tab takes the picker's current row only when the box is not blank. The key
            // is not marked handled, so Tab still moves focus.
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {  // a jelenleg kiválaszottat adja vissza
                if (!String.IsNullOrWhiteSpace(BeosztasPotlekRecord.JogcimKod))
                    JogcimVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
                    // Escape closes the picker and leaves the code as typed.
                    JogcimPopupVisible = false;
                }
            }
        }
        private void btnPopupK_Click(object sender, RoutedEventArgs e)
        {
            JogcimVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e)
        {
            JogcimPopupVisible = false;
        }

        private void tbJogcimMegnev_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            // Typing in the name box drives the same picker search, with a different sort order.
            jogcimwind.Sorrend = 0; // megnev szerint
            JogcimPopupVisible = true;
        }
        private void tbJogcimMegnev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (jogcimwind != null && m_BeosztasPotlekRecord != null)
            {
                // Uses the record's name text as the search, like the code box does with the code.
                jogcimwind.Keresett = m_BeosztasPotlekRecord.JogcimMegnev;                
            }
        }
        private void tbJogcimMegnev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {  // a jelenleg kiválaszottat adja vissza
                // Same rule as the code box: a blank name selects nothing.
                if (!String.IsNullOrWhiteSpace(BeosztasPotlekRecord.JogcimMegnev))
                    JogcimVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {                    
                    JogcimPopupVisible = false;
                }
            }
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            // On failure the record stays in edit mode. Re-raising BeosztasPotlekRecord makes the
            // bindings read it again and show its errors.
            if (m_BeosztasPotlekRecord.IsValid())
            {
                // The record's own InEditMode is cleared before EndEdit, and the window leaves
                // edit mode after it.
                BeosztasPotlekRecord.InEditMode = false;
                BeosztasPotlekRecord.EndEdit();
                InEditMode = false;

                // Only a new record is appended; a modified one is already in the collection.
                // MoveCurrentTo then makes the added record the view's current item.
                if (m_BeosztasPotlekRecord.UjBeosztasPotlek)
                {
                    m_BeosztasPotlekRecords.Add(m_BeosztasPotlekRecord);
                    BeosztasPotlekRecords.MoveCurrentTo(m_BeosztasPotlekRecord);
                    if (PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs("BeosztasPotlekRecords"));                        
                        this.PropertyChanged(this, new PropertyChangedEventArgs("VanBeosztasPotlek"));                        
                    }
                }
            }
            else
            {
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("BeosztasPotlekRecord"));
                }
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            // A new record was never added to the list, so cancelling it leaves the list
            // unchanged; an existing one gets its values from before BeginEdit back.
            BeosztasPotlekRecord.InEditMode = false;
            BeosztasPotlekRecord.CancelEdit();
            InEditMode = false;
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// The single place that closes the window's popups, used on focus changes and when the
        /// application is deactivated.
        /// </summary>
        private void OsszesPopupLetilt()
        {
            JogcimPopupVisible = false;
        }


        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose call do nothing.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
            }
            // Both values of disposing run the same cleanup: detach from the host window and the
            // picker, empty stJogcim, and drop all PropertyChanged subscribers.
            if (wj != null)
            {
                wj.LocationChanged -= new EventHandler(wj_LocationChanged);
                wj.SizeChanged -= new SizeChangedEventHandler(wj_SizeChanged);
            }

            jogcimwind.JogcimListDataGrid.MouseDoubleClick -= new MouseButtonEventHandler(JogcimListDataGrid_MouseDoubleClick);
            jogcimwind = null;
            stJogcim.Children.Clear();
            PropertyChanged = null;

            disposed = true;
        }
        private void RendbenButton_Click(object sender, RoutedEventArgs e)
        {
        }
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Each Alt shortcut clicks its button only when that button is enabled; Alt+T
            // additionally requires that no validation error is active.
            if (e.KeyboardDevice.Modifiers == System.Windows.Input.ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:        // Tárol
                        if (TarolButton.IsEnabled)
                        {
                            if (Tarolhat)
                                TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;

                    case Key.S:        // megSem
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;

                    case Key.J:        // Új pótlék
                        if (UjPotlekButton.IsEnabled)
                            UjPotlekButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjPotlekButton));
                        break;

                    case Key.M:        // Módosít pótlék
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;

                    case Key.R:        // Töröl pótlék
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;

                    case Key.B:        // Bezár
                        if (BezarButton.IsEnabled)
                            BezarButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, BezarButton));
                        break;
                }
            }
        }
    }
}
