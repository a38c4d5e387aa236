/*
 * Shows a draggable popup that lists, adds, edits and deletes EditableEUOraRecord rows for one
 * DolgAlkId, either on the single given date or across that date's whole month, and binds its XAML
 * to itself as DataContext. The constructor compares the date's year with prgvar.EUValtEv to
 * choose between the EUOra/EUTorz data and the UJEUOra/UJEUTorz data, loads the matching country
 * list and rows through berdataprovider, and exposes the rows through the collection's default
 * ICollectionView. Selecting a grid row sets EUOraRecord, which is both the record shown in the
 * form and the one the store and delete buttons act on. New and Modify start an edit with
 * BeginEdit; Store validates, writes through EUOraMuv or UJEUOraMuv, calls SzfejSetHibas, then
 * ends the edit and reloads, while Cancel ends the edit without writing. Binding validation errors
 * are counted in m_ErrorCount, which drives Tarolhat and so the Store button and its Alt+T
 * shortcut.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Input;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for EUOraBekerPopup.xaml
    /// </summary>
    public partial class EUOraBekerPopup : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_WindowTitle = "";
        /// <summary>
        /// Data provider passed to every EditableEUOraRecord and EditableEUTorzsRecord created
        /// here, so all of them use the same connection object.
        /// </summary>
        private berdataprovider dbclient = null;
        private int m_DolgAlkId = 0;
        /// <summary>
        /// Base date of the popup: its year selects the old or new data generation for loading, and
        /// its month sets the range when OsszesDatum is true.
        /// </summary>
        private DateTime m_Datum;
        /// <summary>
        /// Backing collection for the grid; it is created once in the constructor and then cleared
        /// and refilled on every load rather than replaced, so the default view over it stays the
        /// same object.
        /// </summary>
        private ObservableCollection<EditableEUOraRecord> m_EUOraRecords;
        private bool m_OsszesDatum = false;
        /// <summary>
        /// View over m_EUOraRecords whose CurrentItem follows the grid selection and is used to
        /// restore the selection after a reload.
        /// </summary>
        private ICollectionView m_EUOraRecordsView = null;
        /// <summary>
        /// Record bound to the edit form; store and delete build their database entities from its
        /// values.
        /// </summary>
        private EditableEUOraRecord m_EUOraRecord = null;
        /// <summary>
        /// Number of binding validation errors currently active in the window; Tarolhat is true
        /// only at zero.
        /// </summary>
        private int m_ErrorCount = 0;
        private bool m_InEditMode = false;
        /// <summary>
        /// Flag copied onto every record the window creates or shows, both in the EUOraRecord
        /// setter and in the load methods.
        /// </summary>
        private bool m_EfoglHiv;

        /// <summary>
        /// Country rows for the combo box, filled once in the constructor from the same generation
        /// as the records.
        /// </summary>
        private List<EditableEUTorzsRecord> m_EUOrszagok = null;

        public EUOraBekerPopup(berdataprovider DBClient, int DolgAlkId, DateTime Datum, bool EfoglHiv)
        {
            InitializeComponent();

            // Set before any loading so bindings resolve against this window's properties.
            DataContext = this;

            m_EUOraRecords = new ObservableCollection<EditableEUOraRecord>();
            dbclient = DBClient;
            this.m_DolgAlkId = DolgAlkId;
            this.m_Datum = Datum;
            this.m_EfoglHiv = EfoglHiv;
            // Starts with an empty record for the employee and date so the form has something to
            // bind to before a row is selected.
            EUOraRecord = new EditableEUOraRecord(dbclient, m_DolgAlkId, m_Datum);
            EUOraRecord.EfoglHiv = m_EfoglHiv;

            m_EUOrszagok = new List<EditableEUTorzsRecord>();
            // Years before prgvar.EUValtEv use the EUTorz/EUOra data and LoadDataToGrid; that year
            // and later use UJEUTorz/UJEUOra and LoadDataToGridUj. The load reads OsszesDatum,
            // which is still false here, so the first list shows only the given date.
            if (Datum.Year < prgvar.EUValtEv)
            {
                List<EUTorz> lEUOrszag = dbclient.GetAllEUTorzs();
                foreach (EUTorz rec in lEUOrszag)
                {
                    m_EUOrszagok.Add(new EditableEUTorzsRecord(dbclient, rec));
                }
                LoadDataToGrid(null);                
            }
            else
            {
                List<UJEUTorz> lEUOrszag = dbclient.GetAllUjEUTorzs();
                foreach (UJEUTorz rec in lEUOrszag)
                {
                    m_EUOrszagok.Add(new EditableEUTorzsRecord(dbclient, rec));
                }
                LoadDataToGridUj(null);
            }
            // VanEUOrszag is computed from m_EUOrszagok, which has no setter notification of its
            // own, so its change is raised here after the list is filled.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("VanEUOrszag"));
        }

        /// <summary>
        /// Current Window's Title
        /// </summary>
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

        /// <summary>
        /// Reassigned by each load; VanEUOra is raised as well because it is computed from the
        /// collection that was just refilled.
        /// </summary>
        public ICollectionView EUOraRecords
        {
            get
            {
                return m_EUOraRecordsView;
            }
            set
            {
                m_EUOraRecordsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("EUOraRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanEUOra"));
                }

            }
        }

        /// <summary>
        /// Window-level edit flag, kept in step with the record's own InEditMode by the button
        /// handlers; the early return skips notifications when the value does not change.
        /// </summary>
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

        /// <summary>
        /// Each record placed here, whether from a grid row or newly created, receives the window's
        /// EfoglHiv flag; assigning the same instance again does nothing.
        /// </summary>
        public EditableEUOraRecord EUOraRecord
        {
            get
            {
                return m_EUOraRecord;
            }
            set
            {
                if (m_EUOraRecord == value) return;

                m_EUOraRecord = value;
                m_EUOraRecord.EfoglHiv = m_EfoglHiv;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("EUOraRecord"));
                }
            }
        }

        /// <summary>
        /// True when at least one row is loaded; it is raised from the EUOraRecords setter, so it
        /// updates after each load.
        /// </summary>
        public bool VanEUOra
        {
            get
            {
                if (m_EUOraRecords == null) return false;
                return m_EUOraRecords.Count() > 0;
            }
        }

        /// <summary>
        /// Switching between single-day and whole-month mode reloads right away. The current grid
        /// item is passed on so the same row is selected again if it is still in the new range;
        /// otherwise the first row is selected.
        /// </summary>
        public Boolean OsszesDatum
        {
            get
            {
                return m_OsszesDatum;
            }
            set
            {
                if (m_OsszesDatum == value) return;

                m_OsszesDatum = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszesDatum"));
                }
                // The generation is chosen from the window's base date, matching the choice made
                // in the constructor.
                if (m_Datum.Year < prgvar.EUValtEv)
                {
                    LoadDataToGrid((EditableEUOraRecord)EUOraRecords.CurrentItem);
                }
                else
                {
                    LoadDataToGridUj((EditableEUOraRecord)EUOraRecords.CurrentItem);
                }
            }
        }

        /// <summary>
        /// Total of LedolgOra over the loaded rows, e.g. rows of 2.5 and 4 give 6.5; with no rows
        /// DefaultIfEmpty makes the sum 0. Each load raises its change.
        /// </summary>
        public Decimal OsszLedolgOra
        {
            get
            {
                return m_EUOraRecords.Cast<EditableEUOraRecord>().Select(o => o.LedolgOra.Value).DefaultIfEmpty(0).Sum();
            }
        }

        public List<EditableEUTorzsRecord> EUOrszagok
        {
            get
            {
                return m_EUOrszagok;
            }
        }

        /// <summary>
        /// False when the list is null or empty.
        /// </summary>
        public bool VanEUOrszag
        {
            get
            {
                if (m_EUOrszagok != null) return m_EUOrszagok.Count > 0;
                return false;
            }
        }

        /// <summary>
        /// Computed from m_ErrorCount; Validation_Error raises its change each time the count
        /// moves.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the user drag the window by pressing the left mouse button anywhere on it that
            // does not handle the press itself.
            MouseLeftButtonDown += (a, b) => { DragMove(); };
        }

        /// <summary>
        /// Keeps EUOraRecord in step with the view's current item; when nothing is current, a blank
        /// record for the employee and base date is used.
        /// </summary>
        private void EUOraListDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (EUOraRecords.CurrentItem != null) EUOraRecord = (EditableEUOraRecord)EUOraRecords.CurrentItem;
            else EUOraRecord = new EditableEUOraRecord(dbclient, m_DolgAlkId, m_Datum);
        }

        /// <summary>
        /// Starts entering a new row: UjEUOra makes Store use MuvType.Rogzites, and BeginEdit runs
        /// before any field changes so Cancel can end the edit.
        /// </summary>
        private void UjEUOraButton_Click(object sender, RoutedEventArgs e)
        {
            EUOraRecord = new EditableEUOraRecord(dbclient, m_DolgAlkId, m_Datum);
            EUOraRecord.UjEUOra = true;
            EUOraRecord.InEditMode = true;
            EUOraRecord.BeginEdit();
            InEditMode = true;
            // Validation runs on the blank record at once; its return value is not used here.
            m_EUOraRecord.IsValid();
        }

        /// <summary>
        /// Edits the row that is current in the view; UjEUOra set to false makes Store use
        /// MuvType.Modositas.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            EUOraRecord = (EditableEUOraRecord)EUOraRecords.CurrentItem;
            EUOraRecord.UjEUOra = false;
            EUOraRecord.InEditMode = true;
            EUOraRecord.BeginEdit();
            InEditMode = true;
        }

        /// <summary>
        /// Deletes the record in the form after an OK/Cancel confirmation, choosing the old or new
        /// entity type from the record's own EUDatum year.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Biztosan törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string msg = string.Empty;
                string msgteend = string.Empty;
                // The generation is taken from the record's EUDatum here, not from the window's
                // base date as in loading.
                if (m_EUOraRecord.EUDatum.Year < prgvar.EUValtEv)
                {
                    EUOra record = new EUOra { dolg_alk_id = m_EUOraRecord.DolgAlkId, eu_azon = m_EUOraRecord.EUAzon, eurora_azon = m_EUOraRecord.EUOraAzon, eu_datum = m_EUOraRecord.EUDatum, fej_datum = m_EUOraRecord.FejDatum, ledolgora = m_EUOraRecord.LedolgOra, oratol = m_EUOraRecord.Oratol, perctol = m_EUOraRecord.Perctol, oraig = m_EUOraRecord.Oraig, percig = m_EUOraRecord.Percig, megjegyzes = m_EUOraRecord.Megjegyzes };
                    // The same msg string is passed by ref to both calls, so the error text shown
                    // comes from whichever call failed.
                    if (dbclient.EUOraMuv(record, 2, ref msg))
                    {
                        // Runs only after the delete call succeeds, using dolg_alk_id and eu_datum
                        // from the record's underlying Record; the list is reloaded only when both
                        // calls succeed.
                        if (!dbclient.SzfejSetHibas(m_EUOraRecord.Record.dolg_alk_id, m_EUOraRecord.Record.eu_datum, (short)7, ref msg, ref msgteend))
                        {
                            MessageBox.Show("Hiba történt az adatok törlése közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            // Reloads with no row to restore, so the first remaining row becomes
                            // current.
                            LoadDataToGrid(null);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    UJEUOra record = new UJEUOra { dolg_alk_id = m_EUOraRecord.DolgAlkId, ujeu_azon = m_EUOraRecord.UJEUAzon, ujeurora_azon = m_EUOraRecord.UjEUOraAzon, eu_datum = m_EUOraRecord.EUDatum, fej_datum = m_EUOraRecord.FejDatum, ledolgora = m_EUOraRecord.LedolgOra, oratol = m_EUOraRecord.Oratol, perctol = m_EUOraRecord.Perctol, oraig = m_EUOraRecord.Oraig, percig = m_EUOraRecord.Percig, megjegyzes = m_EUOraRecord.Megjegyzes };
                    if (dbclient.UJEUOraMuv(record, 2, ref msg))
                    {
                        if (!dbclient.SzfejSetHibas(m_EUOraRecord.Record.dolg_alk_id, m_EUOraRecord.Record.eu_datum, (short)7, ref msg, ref msgteend))
                        {
                            MessageBox.Show("Hiba történt az adatok törlése közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            LoadDataToGridUj(null);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt a törlés közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Nothing happens when IsValid returns false. Otherwise the form's values are copied into
        /// a new entity of the generation given by EUDatum and written with the operation chosen by
        /// UjEUOra.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_EUOraRecord.IsValid())
            {
                string msg = string.Empty;
                string msgteend = string.Empty;
                if (m_EUOraRecord.EUDatum.Year < prgvar.EUValtEv)
                {
                    EUOra record = new EUOra { dolg_alk_id = m_EUOraRecord.DolgAlkId, eu_azon = m_EUOraRecord.EUAzon, eurora_azon = m_EUOraRecord.EUOraAzon, eu_datum = m_EUOraRecord.EUDatum, fej_datum = m_EUOraRecord.FejDatum, ledolgora = m_EUOraRecord.LedolgOra, oratol = m_EUOraRecord.Oratol, perctol = m_EUOraRecord.Perctol, oraig = m_EUOraRecord.Oraig, percig = m_EUOraRecord.Percig, megjegyzes = m_EUOraRecord.Megjegyzes };
                    if (dbclient.EUOraMuv(record, m_EUOraRecord.UjEUOra ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref msg))
                    {
                        // Called only after the write succeeds; if it fails, the edit stays open
                        // and the list is not reloaded.
                        if (!dbclient.SzfejSetHibas(m_EUOraRecord.Record.dolg_alk_id, m_EUOraRecord.Record.eu_datum, (short)7, ref msg, ref msgteend))
                        {
                            MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            // Edit mode is cleared on both record and window, and EndEdit is
                            // called, only after both database calls have succeeded.
                            EUOraRecord.InEditMode = false;
                            EUOraRecord.EndEdit();
                            InEditMode = false;
                            // Passing the saved record makes the reload look for a row with the
                            // same eurora_azon; if none matches, the first row is selected.
                            LoadDataToGrid(EUOraRecord);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    UJEUOra record = new UJEUOra { dolg_alk_id = m_EUOraRecord.DolgAlkId, ujeu_azon = m_EUOraRecord.UJEUAzon, ujeurora_azon = m_EUOraRecord.UjEUOraAzon, eu_datum = m_EUOraRecord.EUDatum, fej_datum = m_EUOraRecord.FejDatum, ledolgora = m_EUOraRecord.LedolgOra, oratol = m_EUOraRecord.Oratol, perctol = m_EUOraRecord.Perctol, oraig = m_EUOraRecord.Oraig, percig = m_EUOraRecord.Percig, megjegyzes = m_EUOraRecord.Megjegyzes };
                    if (dbclient.UJEUOraMuv(record, m_EUOraRecord.UjEUOra ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref msg))
                    {
                        if (!dbclient.SzfejSetHibas(m_EUOraRecord.Record.dolg_alk_id, m_EUOraRecord.Record.eu_datum, (short)7, ref msg, ref msgteend))
                        {
                            MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            EUOraRecord.InEditMode = false;
                            EUOraRecord.EndEdit();
                            InEditMode = false;
                            // Same reload as the old generation, matching on ujeurora_azon.
                            LoadDataToGridUj(EUOraRecord);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + msg, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Leaves edit mode on both the record and the window through CancelEdit, with no database
        /// call.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            EUOraRecord.InEditMode = false;
            EUOraRecord.CancelEdit();
            InEditMode = false;
        }

        /// <summary>
        /// Counts errors as binding validation reports them: Added adds one and any other action
        /// removes one. For example, two invalid fields give 2, fixing one leaves 1, and fixing
        /// both gives 0, making Tarolhat true.
        /// </summary>
        private void Validation_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Refills the grid from EUOra data for the current range, then moves the view to aktrec's
        /// row by eurora_azon or to the first row, and makes the current item the form's record.
        /// </summary>
        private void LoadDataToGrid(EditableEUOraRecord aktrec)
        {
            try
            {
                m_EUOraRecords.Clear();
                // With OsszesDatum the range spans the base date's month, e.g. a day in a 30-day
                // month gives day 1 to day 30 of that month; otherwise both ends are the base
                // date.
                DateTime p_kezd_datum = m_OsszesDatum ? new DateTime(m_Datum.Year, m_Datum.Month, 1) : m_Datum;
                DateTime p_vege_datum = m_OsszesDatum ? new DateTime(m_Datum.Year, m_Datum.Month, DateTime.DaysInMonth(m_Datum.Year, m_Datum.Month)) : m_Datum;

                List<EUOra> lEUOrak = dbclient.GetEUOraForDolgAlk(m_DolgAlkId, p_kezd_datum, p_vege_datum);
                foreach (EUOra record in lEUOrak)
                {
                    var newRecord = new EditableEUOraRecord(dbclient, record);
                    newRecord.EfoglHiv = m_EfoglHiv;
                    m_EUOraRecords.Add(newRecord);
                }

                // The default view of the same collection is assigned again, which raises
                // EUOraRecords and VanEUOra for the refilled rows.
                EUOraRecords = CollectionViewSource.GetDefaultView(m_EUOraRecords);
                EUOraRecords.Refresh();
                if (aktrec == null) EUOraRecords.MoveCurrentToFirst();
                else
                {
                    bool ok = false;
                    foreach (EditableEUOraRecord rec in EUOraRecords)
                    {
                        if (rec.Record.eurora_azon == aktrec.Record.eurora_azon)
                        {
                            EUOraRecords.MoveCurrentTo(rec);
                            ok = true;
                            break;
                        }
                    }
                    // When aktrec's row is no longer in the loaded range, the first row is
                    // selected.
                    if (!ok) EUOraRecords.MoveCurrentToFirst();
                }

                if (EUOraRecords.CurrentItem != null)
                {
                    // Assigned to the field directly, so the EUOraRecord setter and its
                    // notification are bypassed; the loaded rows already received EfoglHiv above.
                    m_EUOraRecord = (EditableEUOraRecord)EUOraRecords.CurrentItem;
                }
                else
                {
                    m_EUOraRecord = new EditableEUOraRecord(dbclient, m_DolgAlkId, m_Datum);
                }
                // Only the total is raised here; the record list and its flag were raised through
                // the EUOraRecords setter.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszLedolgOra"));
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading is shown in a message box; the collection may then be
                // left cleared or only partly filled.
                MessageBox.Show("Hiba történt az adatok betöltése!" + Environment.NewLine + ex.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Same steps as LoadDataToGrid for the UJEUOra generation, fetching through
        /// GetUJEUOraForDolgAlk and restoring the selection by ujeurora_azon.
        /// </summary>
        private void LoadDataToGridUj(EditableEUOraRecord aktrec)
        {
            try
            {
                m_EUOraRecords.Clear();
                DateTime p_kezd_datum = m_OsszesDatum ? new DateTime(m_Datum.Year, m_Datum.Month, 1) : m_Datum;
                DateTime p_vege_datum = m_OsszesDatum ? new DateTime(m_Datum.Year, m_Datum.Month, DateTime.DaysInMonth(m_Datum.Year, m_Datum.Month)) : m_Datum;

                List<UJEUOra> lEUOrak = dbclient.GetUJEUOraForDolgAlk(m_DolgAlkId, p_kezd_datum, p_vege_datum);
                foreach (UJEUOra record in lEUOrak)
                {
                    var newRecord = new EditableEUOraRecord(dbclient, record);
                    newRecord.EfoglHiv = m_EfoglHiv;
                    m_EUOraRecords.Add(newRecord);
                }

                EUOraRecords = CollectionViewSource.GetDefaultView(m_EUOraRecords);
                EUOraRecords.Refresh();
                if (aktrec == null) EUOraRecords.MoveCurrentToFirst();
                else
                {
                    bool ok = false;
                    foreach (EditableEUOraRecord rec in EUOraRecords)
                    {
                        if (rec.Record.ujeurora_azon == aktrec.Record.ujeurora_azon)
                        {
                            EUOraRecords.MoveCurrentTo(rec);
                            ok = true;
                            break;
                        }
                    }
                    if (!ok) EUOraRecords.MoveCurrentToFirst();
                }

                if (EUOraRecords.CurrentItem != null)
                {
                    m_EUOraRecord = (EditableEUOraRecord)EUOraRecords.CurrentItem;
                }
                else
                {
                    m_EUOraRecord = new EditableEUOraRecord(dbclient, m_DolgAlkId, m_Datum);
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("OsszLedolgOra"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Hiba történt az adatok betöltése!" + Environment.NewLine + ex.Message, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Alt shortcuts for the buttons. Each one raises the button's Click event only while the
        /// button is enabled, so the rules that enable the buttons also apply to the keys.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With Alt held, WPF reports the pressed letter in SystemKey rather than Key, which is
            // why the switch reads SystemKey.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        // Store needs Tarolhat as well, so Alt+T does nothing while any validation
                        // error is active.
                        if (TarolButton.IsEnabled)
                            if (Tarolhat)
                                TarolButton.RaiseEvent(
                                    new RoutedEventArgs(Button.ClickEvent, TarolButton)
                                    );
                        break;
                    case Key.S:
                        if (MegsemButton.IsEnabled)
                            MegsemButton.RaiseEvent(
                                new RoutedEventArgs(Button.ClickEvent, MegsemButton)
                                );
                        break;
                    case Key.J:
                        if (UjEUOraButton.IsEnabled)
                            UjEUOraButton.RaiseEvent(
                                new RoutedEventArgs(Button.ClickEvent, UjEUOraButton)
                                );
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(
                                new RoutedEventArgs(Button.ClickEvent, ModositButton)
                                );
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(
                                new RoutedEventArgs(Button.ClickEvent, TorolButton)
                                );
                        break;
                    case Key.B:
                        if (BezarButton.IsEnabled)
                            BezarButton.RaiseEvent(
                                new RoutedEventArgs(Button.ClickEvent, BezarButton)
                                );
                        break;
                    default:
                        break;
                }
            }

        }

    }
}
