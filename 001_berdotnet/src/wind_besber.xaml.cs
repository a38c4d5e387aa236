/*
 * Shows the Besber rows of one DolgAlkId in a grid and edits one EditableBesorolasiBerRecord at a
 * time, with the control itself as DataContext so bindings read its properties. m_Besbers is
 * refilled by LoadDataToGrid and exposed through its default ICollectionView, whose CurrentItem
 * drives the modify, delete and refresh buttons, while BesberRecord is the record bound to the
 * edit area. Store and delete first ask dbclient for the Szfej rows the change touches, list their
 * dates in an OK/Cancel prompt, write the Besber through BesberMuv, then set fej_hibasszamfejt to
 * 8 on each listed Szfej and reload. Binding validation errors are counted to gate storing, and
 * Alt key shortcuts raise the same button clicks.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System;
using BerDataTypes;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_besber.xaml
    /// </summary>
    public partial class wind_besber : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list for the grid; LoadDataToGrid clears and refills this same instance, so the
        /// default view over it keeps pointing at the current rows.
        /// </summary>
        private ObservableCollection<EditableBesorolasiBerRecord> m_Besbers;
        /// <summary>
        /// Default view over m_Besbers; its CurrentItem is the row that Modosit, Torol and Frissit
        /// act on.
        /// </summary>
        private ICollectionView m_BesbersView = null;
        /// <summary>
        /// a rekord szűrőjéhez
        /// </summary>
        private int m_DolgAlkId = 0;
        /// <summary>
        /// Every read and write in this control goes through this object passed in by the owner.
        /// </summary>
        berdataprovider dbclient = null;
        /// <summary>
        /// Net number of binding validation errors reported through Validation_Error; Tarolhat is
        /// true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Filled by DevizaComboTolt, which only appends, so a second call would list every entry
        /// twice.
        /// </summary>
        private List<KodTablaStringClass> m_Devizak = new List<KodTablaStringClass>();
        /// <summary>
        /// Either a row of the grid, a new record from UjBesberButton_Click, or the blank record
        /// LoadDataToGrid binds when the list is empty.
        /// </summary>
        private EditableBesorolasiBerRecord m_BesberRecord = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The grid is loaded with its first row current, and the Deviza column and its list are
        /// set up only when VanDevizas holds at construction time.
        /// </summary>
        public wind_besber(berdataprovider DBClient, int DolgAlkId)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            m_Besbers = new ObservableCollection<EditableBesorolasiBerRecord>();
            m_DolgAlkId = DolgAlkId;

            LoadDataToGrid(DolgAlkId, null);
            if (VanDevizas)
            {
                DevizaColumn.Visibility = Visibility.Visible;
                DevizaComboTolt();
            }
            else {
                DevizaColumn.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// The setter also notifies VanBesber and BesberRecord, because LoadDataToGrid assigns this
        /// after changing m_Besbers, so the row count and selection may both have changed.
        /// </summary>
        public ICollectionView BesberRecords
        {
            get
            {
                return m_BesbersView;
            }
            set
            {
                m_BesbersView = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BesberRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanBesber"));
                    PropertyChanged(this, new PropertyChangedEventArgs("BesberRecord"));
                }
            }
        }
        public EditableBesorolasiBerRecord BesberRecord
        {
            get { return m_BesberRecord; }
            set
            {
                // Reference comparison; assigning the record already held raises no notification.
                if (m_BesberRecord == value)
                    return;
                m_BesberRecord = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BesberRecord"));
                }
            }
        }

        public bool VanDevizas
        {
            get
            {
                // Read from the global setting on every get; only the value 1 counts as true.
                return prgvar.CegAltPar.VanDevizasDolgozo == 1;
            }
        }
        public bool VanBesber
        {
            get
            {
                if (m_Besbers == null) return false;
                else return m_Besbers.Count > 0;
            }
        }
        /// <summary>
        /// Bound for enabling storing and also checked by the Alt+T shortcut.
        /// </summary>
        public bool Tarolhat
        {
            get
            {
                return m_ErrorCount == 0;
            }
        }
        /// <summary>
        /// The new record is marked UjBesorolasiBer, which makes TarolButton_Click send INSERT
        /// instead of MODOSIT; it is not added to the grid until a store reloads it.
        /// </summary>
        private void UjBesberButton_Click(object sender, RoutedEventArgs e)
        {
            BesberRecord = new EditableBesorolasiBerRecord(dbclient, m_DolgAlkId);
            BesberRecord.UjBesorolasiBer = true;
            BesberRecord.InEditMode = true;
            BesberRecord.BeginEdit();
            BesberRecord.IsValid();
        }

        /// <summary>
        /// Edits the grid's current row object itself; with no current row nothing happens.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (BesberRecords.CurrentItem != null)
            {
                BesberRecord = (EditableBesorolasiBerRecord)BesberRecords.CurrentItem;
                BesberRecord.UjBesorolasiBer = false;
                BesberRecord.InEditMode = true;
                BesberRecord.BeginEdit();
            }
        }

        /// <summary>
        /// When affected Szfej rows exist the user confirms twice, first the prompt listing their
        /// dates and then the plain delete prompt; otherwise only the second is shown.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // The affected payroll runs are found from the view's current item, the same row that
            // is deleted below.
            List<Szfej> AktSzfejtesek = dbclient.ValtozasAltalBefolyasoltSzamfejtek(((EditableBesorolasiBerRecord)m_BesbersView.CurrentItem).DolgAlkId, ((EditableBesorolasiBerRecord)m_BesbersView.CurrentItem).Kezddat);
            bool Tarol = true;
            if (AktSzfejtesek != null && AktSzfejtesek.Count != 0)
            {
                // Dates are joined with commas and no spaces, each as yyyy.MM.dd; the comma is
                // added before every entry but the first.
                string Datumlist = string.Empty;
                foreach (Szfej AktSzfej in AktSzfejtesek)
                {
                    if (Datumlist != string.Empty) Datumlist += ",";
                    Datumlist += AktSzfej.fej_datum.ToString("yyyy.MM.dd");
                }
                Tarol = MessageBox.Show("A  besorolási bér törlése befolyásolja a következő dátummal készült számfejtéseket:"
                    + Environment.NewLine
                    + Datumlist
                    + Environment.NewLine
                    + "Amennyiben törli a besorolási bér adatokat kérem számoltassa át a fenti számfejtéseket."
                    + Environment.NewLine
                    + "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
            }
            if (Tarol)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    bool err = false;
                    EditableBesorolasiBerRecord TorolRecord = (EditableBesorolasiBerRecord)m_BesbersView.CurrentItem;
                    string mess = string.Empty;
                    // If the delete fails, mess holds the text for the error box and neither the
                    // Szfej rows nor the grid are touched.
                    if (!dbclient.BesberMuv(TorolRecord.Record, (short)BerConstans.TOROL, ref mess))
                    {
                        err = true;
                    }
                    else
                    {
                        // Each listed Szfej gets fej_hibasszamfejt 8 and is saved with MODOSIT;
                        // the loop stops at the first failed save, so later entries keep their
                        // value, and the grid is reloaded either way.
                        if (AktSzfejtesek != null && AktSzfejtesek.Count != 0)
                        {
                            foreach (Szfej Szf in AktSzfejtesek)
                            {
                                Szf.fej_hibasszamfejt = 8;
                                if (!dbclient.SzfejMuv(Szf, (short)BerConstans.MODOSIT, ref mess))
                                {
                                    err = true;
                                    break;
                                }
                            }
                        }

                        // Null selection makes the reload move to the first row, as the deleted
                        // one no longer exists.
                        LoadDataToGrid(m_DolgAlkId, null);
                    }
                    if (err)
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + mess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show("A törlés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }

            }
        }

        /// <summary>
        /// Reloads from the database and reselects the row whose Kezddat equals the current row's,
        /// or the first row if none matches.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableBesorolasiBerRecord CurrRecord = (EditableBesorolasiBerRecord)m_BesbersView.CurrentItem;
            LoadDataToGrid(m_DolgAlkId, CurrRecord);
        }

        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            String mess = String.Empty;
            bool err = false;
            // The affected payroll runs are looked up before anything is written, from the
            // record's DolgAlkId and Kezddat (for an edited record the earlier of its pre-edit and
            // edited start date, so runs between the two dates count too), so the warning lists
            // the runs as they stand before the change and the same list is later marked.
            List<Szfej> AktSzfejtesek = dbclient.ValtozasAltalBefolyasoltSzamfejtek(m_BesberRecord.DolgAlkId, (!m_BesberRecord.UjBesorolasiBer && m_BesberRecord.Cache.kezd_dat < m_BesberRecord.Kezddat) ? m_BesberRecord.Cache.kezd_dat : m_BesberRecord.Kezddat);
            bool Tarol = true;
            if (AktSzfejtesek != null && AktSzfejtesek.Count != 0)
            {
                string Datumlist = string.Empty;
                foreach (Szfej AktSzfej in AktSzfejtesek)
                {
                    if (Datumlist != string.Empty) Datumlist += ",";
                    Datumlist += AktSzfej.fej_datum.ToString("yyyy.MM.dd");
                }
                Tarol = MessageBox.Show("A besorolási bér Ön által végre hajtott módosítása befolyásolja a következő dátummal készült számfejtéseket:"
                    + Environment.NewLine
                    + Datumlist
                    + Environment.NewLine
                    + "Amennyiben letárolja a módosításokat kérem frissítse számoltassa át a fenti számfejtéseket."
                    + Environment.NewLine
                    + "Biztos tárolja a módosítást?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
            }
            if (Tarol)
            {
                // The operation follows UjBesorolasiBer: INSERT for records made by
                // UjBesberButton_Click, MODOSIT for rows edited in place.
                if (dbclient.BesberMuv(m_BesberRecord.Record, (short)(m_BesberRecord.UjBesorolasiBer ? BerConstans.INSERT : BerConstans.MODOSIT), ref mess))
                {
                    if (AktSzfejtesek != null && AktSzfejtesek.Count != 0)
                    {
                        foreach (Szfej Szf in AktSzfejtesek)
                        {
                            Szf.fej_hibasszamfejt = 8;
                            if (!dbclient.SzfejMuv(Szf, (short)BerConstans.MODOSIT, ref mess))
                            {
                                err = true;
                                break;
                            }
                        }
                    }
                    // The edit is ended only after BesberMuv succeeded; the reload then reselects
                    // the saved record by its Kezddat. A failed Szfej save still reaches this
                    // point and only changes the final message.
                    m_BesberRecord.InEditMode = false;
                    m_BesberRecord.EndEdit();
                    LoadDataToGrid(m_DolgAlkId, m_BesberRecord);
                }
                else
                {
                    // A failed BesberMuv leaves the record in edit mode, so the user can correct
                    // it and store again.
                    err = true;
                }
                if (!err)
                {
                    MessageBox.Show("A tárolás sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + mess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                // Declining the warning cancels the edit, so the pending changes are dropped
                // rather than kept in the form.
                m_BesberRecord.InEditMode = false;
                m_BesberRecord.CancelEdit();
            }


        }
        public List<KodTablaStringClass> Devizak
        {
            get
            {
                return m_Devizak;
            }
        }


        /// <summary>
        /// Each entry takes devrovnev as Kod and "devnev (devrovnev)" as Nev; a null or empty
        /// result leaves the list unchanged.
        /// </summary>
        public void DevizaComboTolt()
        {
            List<BDevizaTip> DevizaTipusok = dbclient.GetAllDevizaTip();
            if (DevizaTipusok != null && DevizaTipusok.Count > 0)
            {
                foreach (BDevizaTip DevTip in DevizaTipusok)
                {
                    m_Devizak.Add(new KodTablaStringClass() { Kod = DevTip.devrovnev, Nev = DevTip.devnev + " (" + DevTip.devrovnev + ")" });
                }
            }
        }

        /// <summary>
        /// Rows are rebuilt as new record objects, so the earlier selection is found again by
        /// Kezddat rather than by reference; with aktrec null, or when no row has its Kezddat, the
        /// first row becomes current.
        /// </summary>
        private void LoadDataToGrid(int DolgAlkId, EditableBesorolasiBerRecord aktrec)
        {
            m_Besbers.Clear();
            List<Besber> BesorolasiBerek = dbclient.GetBesorolasiBerForDolgAlk(DolgAlkId);
            foreach(Besber AktBesber in BesorolasiBerek)
            {
                EditableBesorolasiBerRecord aktber = new EditableBesorolasiBerRecord(dbclient, AktBesber);

                m_Besbers.Add(aktber);

            }

            BesberRecords = CollectionViewSource.GetDefaultView(m_Besbers);
            BesberRecords.Refresh();
            if (aktrec == null)
                BesberRecords.MoveCurrentToFirst();
            else
            {
                bool MegvanOtte = false;
                foreach (EditableBesorolasiBerRecord aktber in BesberRecords)
                {
                    if (aktber.Kezddat == aktrec.Kezddat)
                    {
                        BesberRecords.MoveCurrentTo(aktber);
                        MegvanOtte = true;
                        break;
                    }
                }
                if (!MegvanOtte) BesberRecords.MoveCurrentToFirst();
            }
            // An empty list has no current item, so a blank record for m_DolgAlkId is bound
            // instead, keeping BesberRecord non-null; it is not marked UjBesorolasiBer here.
            if ((EditableBesorolasiBerRecord)BesberRecords.CurrentItem != null)
            {
                BesberRecord = (EditableBesorolasiBerRecord)BesberRecords.CurrentItem;
            }
            else
            {
                BesberRecord = new EditableBesorolasiBerRecord(dbclient, m_DolgAlkId);
                
            }
        }

        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            m_BesberRecord.InEditMode = false;
            m_BesberRecord.CancelEdit();
        }

        /// <summary>
        /// While Alt is held WPF reports the letter in SystemKey rather than Key; T stores, S
        /// cancels, J starts a new record, M modifies and R deletes, each only when its button is
        /// enabled, and T also requires Tarolhat.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
            {
                switch (e.SystemKey)
                {
                    case Key.T:
                        if (TarolButton.IsEnabled)
                        {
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
                    case Key.J:
                        if (UjBesberButton.IsEnabled)
                            UjBesberButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, UjBesberButton));
                        break;
                    case Key.M:
                        if (ModositButton.IsEnabled)
                            ModositButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, ModositButton));
                        break;
                    case Key.R:
                        if (TorolButton.IsEnabled)
                            TorolButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent, TorolButton));
                        break;
                }
            }
        }

        /// <summary>
        /// Each Added raises the count and each Removed lowers it, so after one field turns invalid
        /// and is corrected the count is back to zero; the Tarolhat notification lets bindings on
        /// it refresh.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                m_ErrorCount++;
            else
                m_ErrorCount--;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }

        /// <summary>
        /// Keeps the edit area on the grid's current row; the view's CurrentItem is read rather
        /// than the event's added items.
        /// </summary>
        private void BesberDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BesberRecord = (EditableBesorolasiBerRecord)BesberRecords.CurrentItem;
        }
    }

}
