/*
 * Hosts a WPF editor for the contracts (Szerz records) of one DolgAlkId, listing them in a grid
 * and letting the user create, save, delete, refresh and edit their RTF text. Records come from
 * dbclient.GetSzerzodesForDolgAlk, are wrapped as EditableSzerzRecord in m_Szerzs and are exposed
 * through its default view as SzerzRecords. SzerzRecord holds the record bound to the edit fields:
 * the grid's current item, or a new unsaved one. A wind_szerztip picker in a popup supplies the
 * contract type and template text. Writes go through dbclient.SzerzMuv with an operation code, and
 * Dispose unhooks the handlers attached in the constructor and on Loaded.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace berdotnet {
    public partial class wind_dolgalkSzerzodes : UserControl, INotifyPropertyChanged, IDisposable {
        /// <summary>
        /// Backing list for the grid; LoadDataToGrid clears and refills it on every load, and its
        /// default view is what SzerzRecords exposes.
        /// </summary>
        private ObservableCollection<EditableSzerzRecord> m_Szerzs;
        public event PropertyChangedEventHandler PropertyChanged;
        private ICollectionView m_SzerzsView = null;
        private int m_DolgAlkId = 0;
        private int m_DolgKod = 0;
        private berdataprovider dbclient = null;
        /// <summary>
        /// Running count of binding validation errors, raised and cleared through Validation_Error;
        /// saving is allowed only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_SzerztipPopupVisible = false;
        private wind_szerztip szerztipwind = null;
        /// <summary>
        /// Window that contains this control, captured once on Loaded so the popup can follow it
        /// and Dispose can unhook it.
        /// </summary>
        private Window iw;
        /// <summary>
        /// Record bound to the edit fields; it is either the grid's current item or a fresh record
        /// that is not in m_Szerzs.
        /// </summary>
        private EditableSzerzRecord m_SzerzRecord = null;
        private bool disposed = false;

        public wind_dolgalkSzerzodes(berdataprovider DBClient, int DolgKod, int DolgAlkId) {
            InitializeComponent();
            // Binding to the control itself lets the XAML use SzerzRecords, SzerzRecord,
            // VanSzerzodes, Tarolhat and SzerztipPopupVisible directly.
            this.DataContext = this;
            dbclient = DBClient;
            szerztipwind = new wind_szerztip(dbclient);
            m_Szerzs = new ObservableCollection<EditableSzerzRecord>();
            m_DolgAlkId = DolgAlkId;
            m_DolgKod = DolgKod;
            // Must follow the assignments of dbclient, m_Szerzs and m_DolgAlkId, because the load
            // uses all three.
            LoadDataToGrid(DolgAlkId, null);
            stSzerztip.Children.Add(szerztipwind);

            szerztipwind.SzerztipListDataGrid.MouseDoubleClick += new MouseButtonEventHandler(SzerztipListDataGrid_MouseDoubleClick);
            this.Loaded += wind_Szerzodes_Loaded;
            // The application object outlives this control, so this subscription is removed in
            // Dispose; it closes the popup when the app loses focus.
            Application.Current.Deactivated += Current_Deactivated;
        }

        private void Current_Deactivated(object sender, EventArgs e) {
            OsszesPopupLetilt();
        }

        private void wind_Szerzodes_Loaded(object sender, RoutedEventArgs e) {
            // Detached at once so the window hooks are added only a single time; GetWindow can
            // return null if the control is not yet inside a window.
            this.Loaded -= wind_Szerzodes_Loaded;
            iw = Window.GetWindow(tbSzerztipNev);
            if (iw != null) {
                iw.LocationChanged += iw_LocationChanged;
                iw.SizeChanged += iw_SizeChanged;
            }
        }

        /// <summary>
        /// Moving the offset away and back makes the popup recompute its placement, so it stays
        /// attached to the text box when the window is resized.
        /// </summary>
        private void iw_SizeChanged(object sender, SizeChangedEventArgs e) {
            double j = popupSzerztip.HorizontalOffset;
            popupSzerztip.HorizontalOffset = j + 0.01;
            popupSzerztip.HorizontalOffset = j;
        }

        /// <summary>
        /// The same offset nudge as on resize, here keeping the popup with the text box when the
        /// window is moved.
        /// </summary>
        private void iw_LocationChanged(object sender, EventArgs e) {
            double j = popupSzerztip.HorizontalOffset;
            popupSzerztip.HorizontalOffset = j + 0.01;
            popupSzerztip.HorizontalOffset = j;
        }

        /// <summary>
        /// Replacing the view also changes the record count and the current item, so VanSzerzodes
        /// and SzerzRecord are announced together with it.
        /// </summary>
        public ICollectionView SzerzRecords {
            get {
                return m_SzerzsView;
            }
            set {
                m_SzerzsView = value;
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzerzRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzerzodes"));
                    PropertyChanged(this, new PropertyChangedEventArgs("SzerzRecord"));
                }
            }
        }

        public EditableSzerzRecord SzerzRecord {
            get {
                return m_SzerzRecord;
            }
            set {
                // Skips the notification when the same instance is assigned again, for example
                // when the selection event repeats the current item.
                if (m_SzerzRecord == value) return;
                m_SzerzRecord = value;
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzerzRecord"));
                }
            }
        }

        /// <summary>
        /// True when at least one contract was loaded; returns false once Dispose has set the list
        /// to null.
        /// </summary>
        public bool VanSzerzodes {
            get {
                if (m_Szerzs == null) return false;
                else return m_Szerzs.Count > 0;
            }
        }

        public bool Tarolhat {
            get {
                return (m_ErrorCount == 0);
            }
        }

        /// <summary>
        /// The new record is only bound through SzerzRecord; it reaches the grid after
        /// TarolButton_Click saves it and reloads from the database. It is validated straight away
        /// so the edit fields show their state before any input.
        /// </summary>
        private void UjSzerzodesButton_Click(object sender, RoutedEventArgs e) {
            SzerzRecord = new EditableSzerzRecord(dbclient, m_DolgAlkId);
            SzerzRecord.UjSzerzodes = true;
            SzerzRecord.InEditMode = true;
            SzerzRecord.BeginEdit();
            SzerzRecord.IsValid();
        }

        /// <summary>
        /// Edits the text of the grid's current item, not of SzerzRecord, and does nothing when the
        /// grid has no current item.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e) {
            if (m_SzerzsView.CurrentItem != null) {
                EditableSzerzRecord aktrek = (EditableSzerzRecord)m_SzerzsView.CurrentItem;
                RichTextEditor rtfed = new RichTextEditor(aktrek.SzerzTartalom, dbclient);
                rtfed.Owner = Application.Current.MainWindow;
                rtfed.WindowTitle = aktrek.SzerztipNev;
                // The handler is attached before ShowDialog, so it runs while the dialog is
                // closing, before ShowDialog returns.
                rtfed.Closed += new EventHandler(RichTextEditor_Closed);
                rtfed.ShowDialog();
            }
        }

        private void RichTextEditor_Closed(object sender, EventArgs e) {
            RichTextEditor rtfed = sender as RichTextEditor;
            if (rtfed != null) {
                rtfed.Closed -= new EventHandler(RichTextEditor_Closed);
                // Only a dialog closed with a true DialogResult stores anything; cancelling leaves
                // the record untouched.
                if (rtfed.DialogResult.HasValue && rtfed.DialogResult.Value) {
                    EditableSzerzRecord aktrek = (EditableSzerzRecord)m_SzerzsView.CurrentItem;
                    string cont;
                    // The whole editor document is saved as RTF into memory and the bytes are
                    // turned into a string with ASCII decoding, the form kept in SzerzTartalom.
                    TextRange tr = new TextRange(rtfed._richTextBox.Document.ContentStart, rtfed._richTextBox.Document.ContentEnd);
                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
                        tr.Save(stream, DataFormats.Rtf);
                        cont = System.Text.Encoding.ASCII.GetString(stream.ToArray());
                    }
                    aktrek.SzerzTartalom = cont;
                    string errmess = String.Empty;
                    // Passes operation code 1 for this text update; the grid is not reloaded
                    // afterwards, so only the in-memory record shows the new text.
                    if (!dbclient.SzerzMuv(aktrek.Record, 1, ref errmess)) {
                        MessageBox.Show("Hiba történt szerződés szöveg tárolása közben!" + Environment.NewLine + errmess,
                                        "Hiba",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Hand);
                    } else {
                        MessageBox.Show("A szerződés szövegének tárolása sikeresen megtörtént.",
                                        "Információ",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Requires a current item and an OK confirmation; after a successful delete the grid
        /// reloads with no record to reselect, so the first remaining row becomes current.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e) {
            if (m_SzerzsView.CurrentItem != null) {
                if (MessageBox.Show("Biztos törölni szeretné?",
                                  "Kérdés",
                                  MessageBoxButton.OKCancel,
                                  MessageBoxImage.Question) == MessageBoxResult.OK) {
                    string errmess = String.Empty;
                    EditableSzerzRecord aktrek = (EditableSzerzRecord)m_SzerzsView.CurrentItem;
                    if (!dbclient.SzerzMuv(aktrek.Record, 2, ref errmess)) {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errmess,
                                        "Hiba",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Hand);
                    } else {
                        LoadDataToGrid(m_DolgAlkId, null);
                        MessageBox.Show("A törlés sikeresen megtörtént.",
                                        "Információ",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Asterisk);
                    }
                }
            }
        }
        private void FrissitButton_Click(object sender, RoutedEventArgs e) {
            // When the grid has no current item the cast yields null, and the reload then falls
            // back to the first row.
            EditableSzerzRecord aktrek = (EditableSzerzRecord)m_SzerzsView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, aktrek);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e) {
            // Nothing is sent while IsValid fails; UjSzerzodes picks Rogzites for a record made by
            // the new-contract button and Modositas otherwise.
            if (SzerzRecord.IsValid()) {
                string errmess = string.Empty;
                if (dbclient.SzerzMuv(m_SzerzRecord.Record, m_SzerzRecord.UjSzerzodes ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref errmess)) {
                    MessageBox.Show("A tárolás sikeresen megtörtént.",
                                       "Információ",
                                       MessageBoxButton.OK,
                                       MessageBoxImage.Asterisk);
                    // Edit mode ends only after the database accepted the record; on failure the
                    // record stays in edit mode so the user can correct it and retry.
                    m_SzerzRecord.InEditMode = false;
                    m_SzerzRecord.EndEdit();
                    // Reloading builds new instances, so the saved record is found again by type
                    // code and date rather than by reference.
                    LoadDataToGrid(m_DolgAlkId, m_SzerzRecord);
                } else {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + errmess,
                                      "Hiba",
                                      MessageBoxButton.OK,
                                      MessageBoxImage.Hand);
                }
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e) {
            m_SzerzRecord.InEditMode = false;
            // Only the in-memory record is reverted by CancelEdit; no database call is made.
            m_SzerzRecord.CancelEdit();
        }

        /// <summary>
        /// Rebuilds the list from the database and chooses the current row. Passing null selects
        /// the first row. Otherwise the row with the same szerztip_kod and szerz_datum is selected.
        /// For example, after saving a record of type 5 dated on some day, the new instance with
        /// type 5 and that day becomes current; with no match the first row is used.
        /// </summary>
        private void LoadDataToGrid(int DolgAlkId, EditableSzerzRecord aktrec) {
            m_Szerzs.Clear();
            System.Collections.Generic.List<Szerz> lszerz = dbclient.GetSzerzodesForDolgAlk(DolgAlkId);
            foreach (Szerz szerz in lszerz) {
                EditableSzerzRecord ered = new EditableSzerzRecord(dbclient, szerz);
                m_Szerzs.Add(ered);
            }
            // Assigning the property raises the change notifications for the view, VanSzerzodes
            // and SzerzRecord.
            SzerzRecords = CollectionViewSource.GetDefaultView(m_Szerzs);
            SzerzRecords.Refresh();
            if (aktrec == null) SzerzRecords.MoveCurrentToFirst();
            else {
                bool ujals = false;
                foreach (EditableSzerzRecord ered in SzerzRecords) {
                    if (ered.Record.szerztip_kod == aktrec.Record.szerztip_kod
                        && ered.Record.szerz_datum == aktrec.Record.szerz_datum) {
                        SzerzRecords.MoveCurrentTo(ered);
                        ujals = true;
                        break;
                    }
                }
                if (!ujals) SzerzRecords.MoveCurrentToFirst();
            }
            //Ha van akkor kezdetben beállítjuk, de később ha üres a grid akkor azt tesszük be!
            if ((EditableSzerzRecord)SzerzRecords.CurrentItem != null) {
                SzerzRecord = (EditableSzerzRecord)SzerzRecords.CurrentItem;
            } else {
                // Gives the edit fields a non-null target when the grid is empty; this record
                // stays outside m_Szerzs until it is saved.
                SzerzRecord = new EditableSzerzRecord(dbclient, m_DolgAlkId);
            }
        }

        public bool SzerztipPopupVisible {
            get {
                return m_SzerztipPopupVisible;
            }
            set {
                if (m_SzerztipPopupVisible == value) return;
                m_SzerztipPopupVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SzerztipPopupVisible"));
            }
        }

        /// <summary>
        /// Copies the picker's current type into the edited record: its code, its name, and its
        /// template text after ValtozoKivalt with m_DolgKod and m_DolgAlkId, then RTF-encoded. With
        /// no current item in the picker nothing changes and the popup stays open.
        /// </summary>
        private void SzerztipVisszaAd() {
            if (szerztipwind.SzerztipRecords.CurrentItem != null) {
                m_SzerzRecord.SzerztipKod = ((EditableSzerztipRecord)szerztipwind.SzerztipRecords.CurrentItem).SzerztipKod;
                m_SzerzRecord.SzerztipNev = ((EditableSzerztipRecord)szerztipwind.SzerztipRecords.CurrentItem).SzerztipMegnev;
                BerValtErtek krt = new BerValtErtek();
                string tartalom = krt.ValtozoKivalt(((EditableSzerztipRecord)szerztipwind.SzerztipRecords.CurrentItem).SzerztipSzov,
                    m_DolgKod, m_DolgAlkId, 0, false);
                m_SzerzRecord.SzerzTartalom = strproc.EncodeHungarianCharactersRtf(tartalom);
                SzerztipPopupVisible = false;
            }
        }

        private void SzerztipListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            SzerztipVisszaAd();
        }

        private void tbSzerztipNev_GotFocus(object sender, RoutedEventArgs e) {
            SzerztipPopupVisible = true;
        }

        private void tbSzerztipNev_TextChanged(object sender, TextChangedEventArgs e) {
            // Only while the popup is open is the typed name forwarded as the picker's search
            // text, so text changes made while it is closed leave the picker alone.
            if (m_SzerzRecord != null && SzerztipPopupVisible)
                szerztipwind.Keresett = m_SzerzRecord.SzerztipNev;
        }

        private void tbSzerztipNev_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Enter or Tab accept the picker's current type only when some name was typed; the
            // event is not marked handled, so Tab still moves focus.
            if (Key.Return == e.Key || Key.Tab == e.Key) {
                if (!String.IsNullOrWhiteSpace(SzerzRecord.SzerztipNev))
                    SzerztipVisszaAd();
            } else {
                if (Key.Escape == e.Key) {
                    SzerztipPopupVisible = false;
                }
            }
        }

        private void btnPopupK_Click(object sender, RoutedEventArgs e) {
            SzerztipVisszaAd();
        }

        private void btnPopupC_Click(object sender, RoutedEventArgs e) {
            SzerztipPopupVisible = false;
        }

        private void tbNoPopup_GotFocus(object sender, RoutedEventArgs e) {
            OsszesPopupLetilt();
        }

        /// <summary>
        /// Single place that closes the popup; it runs on app deactivation and when the date picker
        /// or tbNoPopup gets focus.
        /// </summary>
        private void OsszesPopupLetilt() {
            SzerztipPopupVisible = false;
        }

        private void DatePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            OsszesPopupLetilt();
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e) {
            // With Alt held, WPF reports the letter in SystemKey rather than Key; the exact
            // comparison means Alt combined with another modifier is ignored.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt) {
                switch (e.SystemKey) {
                    case Key.T:
                        // Alt+T saves only when no validation errors are pending and the button is
                        // enabled, that is in edit mode.
                        if (Tarolhat && TarolButton.IsEnabled) TarolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TarolButton));
                        break;
                    case Key.S:
                        // Each shortcut raises Click only if its button is enabled, so keyboard
                        // and mouse follow the same enabling rules.
                        if (MegsemButton.IsEnabled) {
                            MegsemButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, MegsemButton));
                        }
                        break;
                    case Key.J:
                        if (UjSzerzodesButton.IsEnabled)
                            UjSzerzodesButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjSzerzodesButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled) TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled) ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    default:
                        break;
                }
            }
        }

        private void SzerzDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (SzerzRecords != null) {
                // Keeps SzerzRecord in step with the grid; it becomes null when the view has no
                // current item.
                SzerzRecord = (EditableSzerzRecord)SzerzRecords.CurrentItem;
            }
        }

        private void Validation_Error(object sender, ValidationErrorEventArgs e) {
            // Each added error increments the count and every other action decrements it, so
            // Tarolhat turns true again once each error has been cleared.
            if (e.Action == ValidationErrorEventAction.Added) m_ErrorCount++;
            else m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag makes a second call return at once; all cleanup runs whatever the value of
        /// disposing.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposed)
                return;

            if (disposing) {

            }
            if (iw != null) {
                iw.LocationChanged -= iw_LocationChanged;
                iw.SizeChanged -= iw_SizeChanged;
            }
            szerztipwind.SzerztipListDataGrid.MouseDoubleClick -= SzerztipListDataGrid_MouseDoubleClick;
            szerztipwind = null;
            // Removes the picker from the visual tree after its grid handler has been detached.
            stSzerztip.Children.Clear();
            PropertyChanged = null;
            this.PreviewKeyDown -= UserControl_PreviewKeyDown;
            // After the list is set to null, VanSzerzodes reports false.
            m_Szerzs.Clear();
            m_Szerzs = null;
            Application.Current.Deactivated -= Current_Deactivated;
            disposed = true;
        }
    }
}
