/*
 * Shows, in an editor window, the pay supplements (pótlék) recorded for one employee position on
 * one date, and lets the user add, edit, delete and store them in memory. The constructor wraps
 * each incoming Idopotlek in an EditableIdoadatPotlekRecord and exposes the collection through its
 * default ICollectionView, whose current item drives the edit and delete buttons. Editing follows
 * BeginEdit, then either EndEdit on store or CancelEdit on cancel, with InEditMode mirrored on the
 * window and the record. A code-list control hosted in a popup fills in JogcimKod: focusing a code
 * or name field opens it, typing filters it, and Enter, Tab, double-click or the popup button
 * copies the selected item back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace berdotnet
{
    public partial class IdoPotlekPopup : Window, INotifyPropertyChanged, IDisposable
    {

        /// <summary>
        /// Raised by hand in each setter and again after list changes, so bindings on VanIdopotlek
        /// and Tarolhat refresh even though those properties have no setters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private string m_WindowTitle = "";
        private ObservableCollection<EditableIdoadatPotlekRecord> m_IdoPotlekRecords;
        private ICollectionView m_IdoPotlekRecordsView = null;
        private EditableIdoadatPotlekRecord m_IdopotlekRecord = null;
        /// <summary>
        /// Number of binding validation errors currently reported through Validation_Error;
        /// Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_InEditMode = false;
        private berdataprovider dbclient = null;
        private int m_DolgAlkId = 0;
        private DateTime m_Datum;

        private bool m_JogcimPopupVisible = false;
        /// <summary>
        /// Code-list control created once in the constructor and reused for every opening of the
        /// popup; Dispose sets it to null.
        /// </summary>
        private wind_jogcimValaszt jogcimwind = null;
        /// <summary>
        /// Window that hosts tbJogcimkod, remembered so Dispose can detach the move and resize
        /// handlers attached in IdopotlekPopup_Loaded.
        /// </summary>
        private Window wj;

        public IdoPotlekPopup(berdataprovider DBClient, int DolgAlkId, DateTime Datum, List<Idopotlek> potlekok)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_DolgAlkId = DolgAlkId;
            m_Datum = Datum;

            // The list is placed inside the stJogcim panel, and its double-click selects a code
            // exactly as the popup's OK button does.
            jogcimwind = new wind_jogcimValaszt(dbclient, m_Datum.Year, false, 3);
            stJogcim.Children.Add(jogcimwind);
            jogcimwind.JogcimListDataGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(JogcimListDataGrid_MouseDoubleClick);

            // A blank record for this position and date is bound to the editor until the user
            // picks or creates one.
            IdopotlekRecord = new EditableIdoadatPotlekRecord(dbclient, m_DolgAlkId, m_Datum);
            m_IdoPotlekRecords = new ObservableCollection<EditableIdoadatPotlekRecord>();
            if (potlekok != null) {
                foreach (var p in potlekok)
                {
                    m_IdoPotlekRecords.Add(new EditableIdoadatPotlekRecord(dbclient, p));
                }
            }
            // Bindings use the default view rather than the raw collection, so CurrentItem follows
            // the grid's selection for ModositButton_Click and TorolButton_Click.
            IdoPotlekRecords = CollectionViewSource.GetDefaultView(m_IdoPotlekRecords);

            this.Loaded += new RoutedEventHandler(IdopotlekPopup_Loaded);
            // Hides the popup when the whole application loses activation, because a popup can
            // stay visible over other programs. Dispose removes this handler, since
            // Application.Current outlives the window and would otherwise keep referencing it.
            Application.Current.Deactivated += Current_Deactivated;
        }
        private void Current_Deactivated(object sender, EventArgs e)
        {
            OsszesPopupLetilt();
        }
        private void IdopotlekPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes itself so the move and resize handlers are attached only once, even if
            // Loaded fires again.
            this.Loaded -= new RoutedEventHandler(IdopotlekPopup_Loaded);
            wj = Window.GetWindow(tbJogcimkod);
            if (wj != null)
            {
                wj.LocationChanged += new EventHandler(wj_LocationChanged);
                wj.SizeChanged += new SizeChangedEventHandler(wj_SizeChanged);
            }
        }

        private void wj_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Changing HorizontalOffset and restoring it makes the popup recompute its position,
            // so it stays attached to the text box when the window is resized or moved.
            double horizontalOffset = popupJogcim.HorizontalOffset;
            popupJogcim.HorizontalOffset = horizontalOffset + 0.01;
            popupJogcim.HorizontalOffset = horizontalOffset;
        }

        private void wj_LocationChanged(object sender, EventArgs e)
        {
            double horizontalOffset = popupJogcim.HorizontalOffset;
            popupJogcim.HorizontalOffset = horizontalOffset + 0.01;
            popupJogcim.HorizontalOffset = horizontalOffset;
        }
        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        public ICollectionView IdoPotlekRecords
        {
            get
            {
                return m_IdoPotlekRecordsView;
            }
            set
            {
                m_IdoPotlekRecordsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IdoPotlekRecords"));
                    // VanIdopotlek is computed from the list, so replacing the view also announces
                    // it.
                    PropertyChanged(this, new PropertyChangedEventArgs("VanIdopotlek"));
                }
            }
        }

        public bool InEditMode
        {
            get
            {
                return m_InEditMode;
            }
            set
            {
                if (m_InEditMode == value) return;
                m_InEditMode = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("InEditMode"));
                }
            }
        }

        public EditableIdoadatPotlekRecord IdopotlekRecord
        {
            get
            {
                return m_IdopotlekRecord;
            }
            set
            {
                if (m_IdopotlekRecord == value) return;
                m_IdopotlekRecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IdopotlekRecord"));
                }
            }
        }
        public bool VanIdopotlek
        {
            get
            {
                if (m_IdoPotlekRecords == null) return false;
                // Returns false both when the list is empty and before the collection exists.
                return m_IdoPotlekRecords.Count() > 0;
            }
        }

        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by pressing the left mouse button anywhere on it.
            MouseLeftButtonDown += (a, b) => DragMove();
        }

        private void UjPotlekButton_Click(object sender, RoutedEventArgs e)
        {
            // The new record is not added to the list here; TarolButton_Click adds it only if it
            // is stored, so cancelling leaves nothing to remove.
            IdopotlekRecord = new EditableIdoadatPotlekRecord(dbclient, m_DolgAlkId, m_Datum);
            IdopotlekRecord.UjPotlek = true;
            IdopotlekRecord.InEditMode = true;
            IdopotlekRecord.BeginEdit();
            InEditMode = true;
        }

        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (IdoPotlekRecords.CurrentItem != null)
            {
                // Edits the selected list item in place. BeginEdit is later matched by EndEdit in
                // TarolButton_Click or CancelEdit in MegsemButton_Click.
                IdopotlekRecord = (EditableIdoadatPotlekRecord)IdoPotlekRecords.CurrentItem;
                IdopotlekRecord.UjPotlek = false;
                IdopotlekRecord.InEditMode = true;
                IdopotlekRecord.BeginEdit();
                InEditMode = true;
            }
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (IdoPotlekRecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableIdoadatPotlekRecord p = (EditableIdoadatPotlekRecord)IdoPotlekRecords.CurrentItem;
                    // Removal changes only the in-memory collection; nothing in this method calls
                    // dbclient.
                    m_IdoPotlekRecords.Remove(p);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IdoPotlekRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanIdopotlek"));
                    }
                }
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            // Every Added increments and every Removed decrements. For example, two invalid fields
            // give 2, and fixing one leaves 1, so Tarolhat stays false until both are fixed.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++; else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        private void IdopotlekListDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Keeps the editor showing the selected row, and clears it when nothing is selected.
            if (IdoPotlekRecords.CurrentItem != null) IdopotlekRecord = (EditableIdoadatPotlekRecord)IdoPotlekRecords.CurrentItem; else IdopotlekRecord = null;
        }
        public bool JogcimPopupVisible
        {
            get
            {
                return m_JogcimPopupVisible;
            }
            set
            {
                if (m_JogcimPopupVisible == value) return;
                m_JogcimPopupVisible = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("JogcimPopupVisible"));
            }
        }
        
        private void JogcimVisszaAd()
        {
            if (jogcimwind.JogcimRecords != null)
            {
                if (jogcimwind.JogcimRecords.CurrentItem != null)
                {
                    // Only the code is copied; if the list has no current item, nothing changes
                    // and the popup stays open.
                    m_IdopotlekRecord.JogcimKod = ((EditableJogcimRecord)jogcimwind.JogcimRecords.CurrentItem).JogcimKod;
                    JogcimPopupVisible = false;
                }
            }
        }

        private void JogcimListDataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            JogcimVisszaAd();
        }

        private void tbJogcimkod_GotFocus(object sender, RoutedEventArgs e)
        {
            OsszesPopupLetilt();
            // The code field sets Sorrend to 1 before opening the list, and the name field sets it
            // to 0.
            jogcimwind.Sorrend = 1;
            JogcimPopupVisible = true;
        }

        private void tbJogcimkod_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (jogcimwind != null && m_IdopotlekRecord != null)
            {
                // Reads the value from the bound record rather than from the text box, and pushes
                // it to the list as its search text.
                jogcimwind.Keresett = m_IdopotlekRecord.JogcimKod;
            }
        }

        private void tbJogcimkod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key) 
            {
                // A blank field does not accept a selection. The key is not marked handled, so Tab
                // still moves focus as usual.
                if (!String.IsNullOrWhiteSpace(IdopotlekRecord.JogcimKod)) JogcimVisszaAd();
            }
            else
            {
                if (Key.Escape == e.Key)
                {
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
            jogcimwind.Sorrend = 0;
            JogcimPopupVisible = true;
        }

        private void tbJogcimMegnev_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (jogcimwind != null && m_IdopotlekRecord != null)
            {
                jogcimwind.Keresett = m_IdopotlekRecord.JogcimMegnev;
            }
        }

        private void tbJogcimMegnev_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key || Key.Tab == e.Key)
            {
                if (!String.IsNullOrWhiteSpace(IdopotlekRecord.JogcimMegnev)) JogcimVisszaAd();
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
            if (m_IdopotlekRecord.IsValid())
            {
                IdopotlekRecord.InEditMode = false;
                IdopotlekRecord.EndEdit();
                InEditMode = false;
                // A new record is appended and made current so the grid selects it. An existing
                // record was edited in place and is already in the list.
                if (m_IdopotlekRecord.UjPotlek)
                {
                    m_IdoPotlekRecords.Add(m_IdopotlekRecord);
                    IdoPotlekRecords.MoveCurrentTo(m_IdopotlekRecord);
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IdoPotlekRecords"));
                        PropertyChanged(this, new PropertyChangedEventArgs("VanIdopotlek"));
                    }
                }
            }
            else
            {
                if (PropertyChanged != null)
                {
                    // When validation fails, the record stays in edit mode and only a change
                    // notification is raised.
                    PropertyChanged(this, new PropertyChangedEventArgs("IdoPotlekRecord"));
                }
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            IdopotlekRecord.InEditMode = false;
            // Reverts the record's fields to their values at BeginEdit; a new record was never
            // added, so the list is unchanged.
            IdopotlekRecord.CancelEdit();
            InEditMode = false;
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e)
        {
            // Fields without a popup close the code list when they take focus, so it never stays
            // open beside an unrelated field.
            OsszesPopupLetilt();
        }

        private void OsszesPopupLetilt()
        {
            JogcimPopupVisible = false;
        }

        #region IDisposable implementation

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        private bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    
                }
                // Each handler attached in the constructor or Loaded is detached here. Removing a
                // new delegate works because delegates compare equal by target and method.
                Application.Current.Deactivated -= Current_Deactivated;
                if (wj != null)
                {
                    wj.LocationChanged -= new EventHandler(wj_LocationChanged);
                    wj.SizeChanged -= new SizeChangedEventHandler(wj_SizeChanged);
                }
                jogcimwind.JogcimListDataGrid.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(JogcimListDataGrid_MouseDoubleClick);
                jogcimwind = null;
                stJogcim.Children.Clear();
                PropertyChanged = null;

                disposed = true;
            }
        }
        #endregion

        private void RendbenButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Exact comparison, so Alt combined with Shift or Ctrl is ignored. While Alt is held,
            // WPF reports the letter in SystemKey rather than Key.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Each shortcut runs only if its button is enabled and is raised as a
                        // Click, so it goes through the same handler as a mouse click; Alt+T also
                        // requires Tarolhat.
                        if (TarolButton.IsEnabled)
                        {
                            if (Tarolhat) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        }
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                        {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J:
                        if (UjPotlekButton.IsEnabled) UjPotlekButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjPotlekButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                    case Key.B:
                        if (BezarButton.IsEnabled) BezarButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, BezarButton));
                        break;

                }
            }
        }
    }
}
