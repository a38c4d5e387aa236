/*
 * Lets the user pick e-mail recipients, either employees filtered by activity (optionally over a
 * date interval) or a separate list of other recipients, and manage their secret codes,
 * send-permission flags and code e-mails. Every list change goes through LoadDataToCimzettGrid,
 * which rebuilds m_Cimzettek from dbclient and re-ticks rows whose ids are in
 * m_MarKivalasztottDolgIdk or m_MarKivalasztottEgyebIdk. Those id lists must be refreshed from the
 * view (KijeloltDolgMent, or the loop in KivalTipusSzures) before each reload, or the user's ticks
 * are lost. Employee code generation, sending and enabling work on all ticked rows when
 * Kivalaszthat is true and on the current row otherwise. TovabbButton checks the ticked rows and
 * closes the dialog with DialogResult true.
 */
#pragma warning disable 1591

namespace berdotnet
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Data;
    using System.Collections.Generic;
    using BerKifejezesKiertekelo;
    using System.Linq;
    using System.Windows.Controls.Primitives;
    
    public partial class EmailBeallitasPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by every setter and by the add and delete paths so that bindings to the list, the
        /// filters and the derived flags refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every read and write of recipients, codes, permissions and the send log goes through
        /// this provider.
        /// </summary>
        private berdataprovider dbclient = null;
        private string m_WindowTitle = "";
        /// <summary>
        /// Backing store rebuilt by LoadDataToCimzettGrid; m_CimzettsView is its default collection
        /// view, so adding or removing here shows up in the grid.
        /// </summary>
        private ObservableCollection<EditableEmailCimzettRecord> m_Cimzettek;
        /// <summary>
        /// Read once in each constructor; it is handed to MailKuldo, and its CsatoltFajlKodolt
        /// value decides whether TovabbButton demands a generated code.
        /// </summary>
        private SmptBeallitas smtp;
        private ICollectionView m_CimzettsView = null;
        private string m_KeresettCimzett = string.Empty;
        /// <summary>
        /// Static, so one instance is shared by every window. Kod is the value kept in
        /// m_KivalDolgSzures and passed to GetAllDolgozoForEmail; code 4 opens the interval prompt.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_DolgozoSzuresek = new ObservableCollection<KodTablaClass>() {
            new KodTablaClass() { Kod = 1, Nev = "Az aktuális évben aktív dolgozók" },
            new KodTablaClass() { Kod = 2, Nev = "Aktív dolgozók" },
            new KodTablaClass() { Kod = 3, Nev = "Összes dolgozó" },
            new KodTablaClass() { Kod = 4, Nev = "Adott időszakban aktív dolgozók" }
        };
        /// <summary>
        /// Kod is the value kept in m_KivalTipusSzures: 0 loads employees through
        /// GetAllDolgozoForEmail, 1 loads GetAllEmailCimzettek.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_TipusSzuresek = new ObservableCollection<KodTablaClass>() {
            new KodTablaClass() { Kod = 0, Nev = "Dolgozók" },
            new KodTablaClass() { Kod = 1, Nev = "Egyéb email címzettek" }
        };
        /// <summary>
        /// Both bounds start at today and are always passed to GetAllDolgozoForEmail; only
        /// IntervallumBekerPopup changes them.
        /// </summary>
        private DateTime m_SzuresKezd = DateTime.Today;
        private DateTime m_SzuresVeg = DateTime.Today;
        /// <summary>
        /// Ticked ids remembered across reloads, one list per recipient type, so switching type or
        /// filter keeps each type's ticks.
        /// </summary>
        private List<int> m_MarKivalasztottDolgIdk = new List<int>();
        private List<int> m_MarKivalasztottEgyebIdk = new List<int>();
        /// <summary>
        /// Starts at filter 1, the first entry of DolgozoSzuresek.
        /// </summary>
        private short m_KivalDolgSzures = 1;
        private short m_KivalTipusSzures = 0;
        /// <summary>
        /// CsakEgyik and ValasztasbolHivtak are only set by the selection constructor and exposed
        /// for binding; nothing else here reads them.
        /// </summary>
        private bool m_CsakEgyik = false;
        /// <summary>
        /// When false, employee code generation, sending and enabling act on the current row only
        /// instead of on every ticked row.
        /// </summary>
        private bool m_Kivalaszthat = true;
        private bool m_ValasztasbolHivtak = false;

        /// <summary>
        /// Opens the employee list with filter 1, nothing ticked and the first row current.
        /// </summary>
        public EmailBeallitasPopup(berdataprovider DBClient)
        {
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Cimzettek = new ObservableCollection<EditableEmailCimzettRecord>();
            smtp = dbclient.SmtpKiolvasKiolvas();
            LoadDataToCimzettGrid(0);
        }
        /// <summary>
        /// Opens the window for choosing recipients of the given type, with the ids in kivalIdk
        /// already ticked.
        /// </summary>
        public EmailBeallitasPopup(berdataprovider DBClient,short tipusszures, List<int> kivalIdk)
        {
            this.InitializeComponent();
            this.DataContext = this;
            dbclient = DBClient;
            m_Cimzettek = new ObservableCollection<EditableEmailCimzettRecord>();
            smtp = dbclient.SmtpKiolvasKiolvas();
            if (tipusszures == 1)
            {
                // The caller's list object itself is stored, so when KijeloltDolgMent or
                // KivalTipusSzures clears and refills the id list, the caller's list changes too.
                m_MarKivalasztottEgyebIdk = kivalIdk;
            }
            else 
            {
                m_MarKivalasztottDolgIdk = kivalIdk;
            }
            CsakEgyik = true;
            ValasztasbolHivtak = true;
            // Goes through the setter: for type 1 it switches the type and loads the
            // other-recipients list, while for type 0 the setter returns at once because the value
            // is unchanged.
            KivalTipusSzures = tipusszures;

            // Loads the list for the chosen type, ticking the ids passed in, and makes the first
            // row current.
            LoadDataToCimzettGrid(0);
        }
        public List<int> MarKivalasztottEgyebIdk
        {
            get
            {
                return m_MarKivalasztottEgyebIdk;
            }
            set
            {
                m_MarKivalasztottEgyebIdk = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("MarKivalasztottEgyebIdk"));
            }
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
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }
        public bool CsakEgyik
        {
            get
            {
                return m_CsakEgyik;
            }
            set
            {
                m_CsakEgyik = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CsakEgyik"));
            }
        }
        public bool ValasztasbolHivtak
        {
            get
            {
                return m_ValasztasbolHivtak;
            }
            set
            {
                m_ValasztasbolHivtak = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("ValasztasbolHivtak"));
            }
        }
        public bool Kivalaszthat
        {
            get
            {
                return m_Kivalaszthat;
            }
            set
            {
                m_Kivalaszthat = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Kivalaszthat"));
            }
        }
        /// <summary>
        /// True only when the SMTP setting's CsatoltFajlKodolt equals 1.
        /// </summary>
        public bool CsatoltFajlKodolt
        {
            get
            {
                return smtp.CsatoltFajlKodolt == 1;
            }
        }
        public ICollectionView CimzettRecords
        {
            get
            {
                return m_CimzettsView;
            }
            set
            {
                m_CimzettsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CimzettRecords"));
                }
            }
        }
        /// <summary>
        /// False both before the collection exists and when it is empty; callers check it before
        /// reading CurrentItem.
        /// </summary>
        public bool VanCimzett
        {
            get
            {
                if (m_Cimzettek == null)
                    return false;
                else
                    return m_Cimzettek.Count > 0;
            }
        }
        public string KeresettCimzett
        {
            get
            {
                return m_KeresettCimzett;
            }
            set
            {
                m_KeresettCimzett = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KeresettCimzett"));
                }
            }
        }
        #region event handler
        /// <summary>
        /// A double-click lets the user change the interval again while filter 4 stays selected,
        /// which selecting the same value would not do.
        /// </summary>
        private void SzuresCombo_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (m_KivalDolgSzures == 4)
            {
                IntervallumBekerPopup wind = new IntervallumBekerPopup(m_SzuresKezd, m_SzuresVeg);
                wind.Owner = this;
                wind.WindowTitle = "Időintervallum bekérése";
                wind.Closed += SzuresInterVallumBekerwind_Closed;
                wind.ShowDialog();
            }
        }
        /// <summary>
        /// Setting DialogResult closes the window shown with ShowDialog and returns true to the
        /// caller.
        /// </summary>
        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// Unticks every row in the view; the remembered id lists change only at the next
        /// KijeloltDolgMent or type switch.
        /// </summary>
        private void VisszaButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableEmailCimzettRecord cimzett in CimzettRecords)
            {
                cimzett.Kijelolt = false;
            }
        }
        private void KijelolButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (EditableEmailCimzettRecord cimzett in CimzettRecords)
            {
                cimzett.Kijelolt = true;
            }
        }
        /// <summary>
        /// Case-insensitive prefix search: the first row in sorted view order whose name starts
        /// with the typed text becomes current, and an empty box does nothing.
        /// </summary>
        private void CimzettKeresesTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string keres = (sender as TextBox).Text;
            if (keres != "")
            {
                foreach (EditableEmailCimzettRecord record in CimzettRecords)
                {
                    // Math.Min keeps Substring inside the name. For example, query "ko" against
                    // "Kovács" compares "KO" with "KO" and matches, while query "ala" against "Al"
                    // compares "AL" with "ALA" and does not.
                    if (record.CimzettNev.Substring(0, Math.Min(keres.Length, record.CimzettNev.Length)).ToUpper() == keres.ToUpper())
                    {
                        CimzettRecords.MoveCurrentTo(record);
                        // The current item was just moved, and the grid's selected item is what
                        // gets scrolled into view.
                        CimzettListDataGrid.ScrollIntoView(CimzettListDataGrid.SelectedItem);
                        break;
                    }
                }
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Lets the window be dragged by pressing the left button anywhere on it.
            this.MouseLeftButtonDown += (a, b) => { DragMove(); };
        }
        public static ObservableCollection<KodTablaClass> DolgozoSzuresek
        {
            get
            {
                return m_DolgozoSzuresek;
            }
        }

        public static ObservableCollection<KodTablaClass> TipusSzuresek
        {
            get
            {
                return m_TipusSzuresek;
            }
        }
        /// <summary>
        /// True only for filter 4 on the employee list; bindings are told it changed whenever
        /// either filter changes.
        /// </summary>
        public bool IntervallumraSzur
        {
            get
            {
                return m_KivalDolgSzures == 4 && m_KivalTipusSzures == 0;
            }
        }

        /// <summary>
        /// Changing the employee filter saves the ticks first, then either asks for an interval
        /// (filter 4, where the popup's Closed handler reloads) or reloads at once, keeping the
        /// current recipient if it is still listed.
        /// </summary>
        public short KivalDolgSzures
        {
            get
            {
                return m_KivalDolgSzures;
            }
            set
            {
                // Must run before the reload, since LoadDataToCimzettGrid rebuilds every row and
                // restores ticks only from m_MarKivalasztottDolgIdk.
                KijeloltDolgMent();
                m_KivalDolgSzures = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalDolgSzures"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IntervallumraSzur"));
                }
                if (m_KivalDolgSzures == 4)
                {
                    IntervallumBekerPopup wind = new IntervallumBekerPopup(m_SzuresKezd, m_SzuresVeg);
                    wind.Owner = this;
                    wind.WindowTitle = "Időintervallum bekérése";
                    wind.Closed += SzuresInterVallumBekerwind_Closed;
                    wind.ShowDialog();
                }
                else
                {
                    // Zero tells LoadDataToCimzettGrid to go to the first row; otherwise it tries
                    // to keep this recipient current.
                    int cimzettid = 0;
                    if (VanCimzett)
                    {
                        if (m_CimzettsView.CurrentItem != null)
                            cimzettid = ((EditableEmailCimzettRecord)m_CimzettsView.CurrentItem).CimzettId;
                    }
                    LoadDataToCimzettGrid(cimzettid);
                }
            }
        }
        /// <summary>
        /// Switching type saves the ticks of the list being left into that type's id list, then
        /// reloads the list for the new type.
        /// </summary>
        public short KivalTipusSzures
        {
            get
            {
                return m_KivalTipusSzures;
            }
            set
            {
                // The early return makes setting the current type a no-op, which the selection
                // constructor relies on for type 0.
                if (m_KivalTipusSzures == value)
                    return;
                int cimzettid;
                if (m_KivalTipusSzures == 0)
                {
                    KijeloltDolgMent();
                }
                else
                {
                    // The other-recipients ticks are saved inline because KijeloltDolgMent only
                    // fills the employee id list.
                    if (CimzettRecords != null)
                    {
                        m_MarKivalasztottEgyebIdk.Clear();
                        foreach (EditableEmailCimzettRecord cimzett in CimzettRecords)
                        {
                            if (cimzett.Kijelolt)
                                m_MarKivalasztottEgyebIdk.Add(cimzett.CimzettId);
                        }
                    }
                }
                // Set before the notifications and the reload, because IntervallumraSzur,
                // TipusDolg and LoadDataToCimzettGrid all read the new type.
                m_KivalTipusSzures = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalTipusSzures"));
                    PropertyChanged(this, new PropertyChangedEventArgs("KivalDolgSzures"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IntervallumraSzur"));
                    PropertyChanged(this, new PropertyChangedEventArgs("TipusDolg"));
                }

                // The id of the row current in the old list is looked up in the new one; an
                // employee id and an other-recipient id may match by value, in which case that row
                // stays current, otherwise the first row does.
                cimzettid = 0;
                if (VanCimzett)
                {
                    if (m_CimzettsView.CurrentItem != null)
                        cimzettid = ((EditableEmailCimzettRecord)m_CimzettsView.CurrentItem).CimzettId;
                }
                LoadDataToCimzettGrid(cimzettid);
            }
        }
        public bool TipusDolg
        {
            get
            {
                return m_KivalTipusSzures == 0;
            }
        }

        /// <summary>
        /// The interval is taken only when the popup returned true, but the list is reloaded either
        /// way, keeping the current recipient when possible.
        /// </summary>
        private void SzuresInterVallumBekerwind_Closed(object sender, EventArgs e)
        {
            IntervallumBekerPopup wind = sender as IntervallumBekerPopup;
            if (wind != null)
            {
                // Unsubscribed because each opening of the popup subscribes again.
                wind.Closed -= SzuresInterVallumBekerwind_Closed;
                if (wind.DialogResult.HasValue && wind.DialogResult.Value)
                {
                    SzuresKezd = wind.SzuresKezd;
                    SzuresVeg = wind.SzuresVeg;
                }
                int cimzettid = 0;
                if (VanCimzett)
                {
                    if (m_CimzettsView.CurrentItem != null)
                        cimzettid = ((EditableEmailCimzettRecord)m_CimzettsView.CurrentItem).CimzettId;
                }
                LoadDataToCimzettGrid(cimzettid);
            }
        }
        public DateTime SzuresKezd
        {
            get
            {
                return m_SzuresKezd;
            }
            set
            {
                if (m_SzuresKezd == value)
                    return;
                m_SzuresKezd = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresKezd"));
                }
            }
        }
        public DateTime SzuresVeg
        {
            get
            {
                return m_SzuresVeg;
            }
            set
            {
                if (m_SzuresVeg == value)
                    return;
                m_SzuresVeg = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SzuresVeg"));
                }
            }
        }
        /// <summary>
        /// Rebuilds m_Cimzettek for the current type and filters, re-ticks remembered ids, sorts
        /// the view by name and makes cimzettid current. For example, 0 goes to the first row, and
        /// an id missing from the new list, such as an employee filtered out, also falls back to
        /// the first row.
        /// </summary>
        private void LoadDataToCimzettGrid(int cimzettid)
        {
            // The same collection instance is refilled, so the default view and bindings keep
            // pointing at it.
            m_Cimzettek.Clear();
            if (m_KivalTipusSzures == 0)
            {
                List<EmailCimzettAdat> adatok = dbclient.GetAllDolgozoForEmail(m_KivalDolgSzures, m_SzuresKezd, m_SzuresVeg);
                foreach (var adat in adatok)
                {
                    EditableEmailCimzettRecord rec = new EditableEmailCimzettRecord(dbclient, adat);
                    // Restores ticks made before the reload; ids no longer in the list stay in
                    // m_MarKivalasztottDolgIdk and tick the row again if it returns.
                    if (m_MarKivalasztottDolgIdk.Contains(adat.CimzettId))
                        rec.Kijelolt = true;
                    m_Cimzettek.Add(rec);
                }
            }
            else
            {
                List<EmailCimzettek> adatok = dbclient.GetAllEmailCimzettek();
                foreach (var adat in adatok)
                {
                    EditableEmailCimzettRecord rec = new EditableEmailCimzettRecord(dbclient, adat);
                    if (m_MarKivalasztottEgyebIdk.Contains(adat.cimzett_id))
                        rec.Kijelolt = true;
                    m_Cimzettek.Add(rec);
                }
            }
            // GetDefaultView hands back the view for this collection; the sort is cleared before
            // it is added so repeated loads do not stack duplicate sort entries.
            CimzettRecords = CollectionViewSource.GetDefaultView(m_Cimzettek);
            CimzettRecords.SortDescriptions.Clear();
            CimzettRecords.SortDescriptions.Add(new SortDescription("CimzettNev", ListSortDirection.Ascending));
            CimzettRecords.Refresh();
            if (cimzettid == 0)
                CimzettRecords.MoveCurrentToFirst();
            else
            {
                bool kdarvan = false;
                // The search walks the sorted view and stops at the first row with the wanted id.
                foreach (EditableEmailCimzettRecord korte in CimzettRecords)
                {
                    if (korte.CimzettId == cimzettid)
                    {
                        CimzettRecords.MoveCurrentTo(korte);
                        kdarvan = true;
                        break;
                    }
                }
                if (!kdarvan)
                    CimzettRecords.MoveCurrentToFirst();
            }
        }
        /// <summary>
        /// New recipients can be added only to the other-recipients list; on the employee list the
        /// button does nothing.
        /// </summary>
        private void UjCimzettButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalTipusSzures == 1)
            {
                EmailCimzettPopup wind = new EmailCimzettPopup(dbclient, new EditableEmailCimzettRecord(dbclient, 1));
                wind.Owner = Window.GetWindow(this);
                wind.WindowTitle = "Új email címzett";
                wind.CimzettRecord.UjCimzett = true;
                wind.Closed += CimzettPopup_Closed;
                wind.ShowDialog();
            }
        }
        /// <summary>
        /// After an accepted add, a new row wrapping the saved record is appended and made current;
        /// after an accepted edit the view is refreshed so the name sort reflects any change. A
        /// cancelled popup changes nothing.
        /// </summary>
        private void CimzettPopup_Closed(object sender, EventArgs e)
        {
            EmailCimzettPopup wind = sender as EmailCimzettPopup;
            if (wind != null)
            {
                wind.Closed -= CimzettPopup_Closed;
                if (wind.DialogResult.HasValue && wind.DialogResult.Value)
                {
                    if (wind.CimzettRecord.UjCimzett)
                    {
                        EditableEmailCimzettRecord ujrec = new EditableEmailCimzettRecord(dbclient, wind.CimzettRecord.EmailCimzettekRecord);
                        m_Cimzettek.Add(ujrec);
                        CimzettRecords.MoveCurrentTo(ujrec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("CimzettRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanCimzett"));
                        }
                    }
                    else
                    {
                        CimzettRecords.Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// Employees are edited in DolgozoEmailBekerPopup and other recipients in
        /// EmailCimzettPopup; only the latter has a Closed handler, which updates the list.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalTipusSzures == 0)
            {
                DolgozoEmailBekerPopup wind = new DolgozoEmailBekerPopup(dbclient, (EditableEmailCimzettRecord)m_CimzettsView.CurrentItem);
                wind.Owner = Window.GetWindow(this);
                wind.WindowTitle = "Dolgozó email küldés módosítás";
                wind.CimzettRecord.UjCimzett = false;
                wind.ShowDialog();
            }
            else if (m_KivalTipusSzures == 1)
            {
                EmailCimzettPopup wind = new EmailCimzettPopup(dbclient, (EditableEmailCimzettRecord)m_CimzettsView.CurrentItem);
                wind.Owner = Window.GetWindow(this);
                wind.WindowTitle = "Email címzett módosítás";
                wind.CimzettRecord.UjCimzett = false;
                wind.Closed += CimzettPopup_Closed;
                wind.ShowDialog();
            }
        }
        /// <summary>
        /// Deleting works only on the other-recipients list and only after OK is confirmed; the row
        /// leaves the grid only when the provider call succeeds, otherwise its error text is shown.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalTipusSzures == 1)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableEmailCimzettRecord rec = (EditableEmailCimzettRecord)m_CimzettsView.CurrentItem;
                    string hibastr = string.Empty;
                    if (!dbclient.EmailCimzettekMuv(rec.EmailCimzettekRecord, 2,ref hibastr))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                    else
                    {
                        m_Cimzettek.Remove(rec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("CimzettRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanCimzett"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Creates a new random code, stored Base64-encoded in CimzettKod, for the chosen
        /// recipients, asking before replacing an existing code. Employee codes are saved together
        /// in one EmailKuldesKodTarol call followed by a reload; other-recipient codes are saved
        /// one at a time through EmailCimzettekMuv.
        /// </summary>
        private void GeneralButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_KivalTipusSzures == 0)
            {
                List<EmailCimzettAdat> kodGenList = new List<EmailCimzettAdat>();
                if (m_Kivalaszthat)
                {
                    foreach (EditableEmailCimzettRecord cimzett in CimzettRecords)
                    {
                        // Answering Cancel skips just this recipient; the loop goes on with the
                        // next ticked row.
                        bool tovabb = true;
                        if (cimzett.Kijelolt)
                        {
                            if (!string.IsNullOrWhiteSpace(cimzett.CimzettKod))
                            {
                                string kerdesstr = cimzett.CimzettNev + Environment.NewLine + "Ennek a címzettnek már generált korábban kódot.";
                                kerdesstr = kerdesstr + Environment.NewLine + "Amennyiben újra generálja, a továbbiakban kiküldött listákat csak ezzel az új kóddal tudja megnyitni, így ismét ki kell küldeni a kódot.";
                                kerdesstr = kerdesstr + Environment.NewLine + "Generáljam újra?";
                                tovabb = MessageBox.Show(kerdesstr, "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                            }
                            if (tovabb)
                            {
                                string titkoskod = Crypto.GeneratePassword(10, 3);
                                cimzett.CimzettKod = strproc.Base64Encode(titkoskod);
                                // Only recipients that got a new code are collected, so an empty
                                // list skips the database call.
                                kodGenList.Add(cimzett.Record);
                            }
                        }
                    }

                }
                else
                {
                    bool tovabb = true;
                    EditableEmailCimzettRecord cimzett = (EditableEmailCimzettRecord)CimzettRecords.CurrentItem;
                    if (!string.IsNullOrWhiteSpace(cimzett.CimzettKod))
                    {
                        string kerdesstr = cimzett.CimzettNev + Environment.NewLine + "Ennek a címzettnek már generált korábban kódot.";
                        kerdesstr = kerdesstr + Environment.NewLine + "Amennyiben újra generálja, a továbbiakban kiküldött listákat csak ezzel az új kóddal tudja megnyitni, így ismét ki kell küldeni a kódot.";
                        kerdesstr = kerdesstr + Environment.NewLine + "Generáljam újra?";
                        tovabb = MessageBox.Show(kerdesstr, "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                    }
                    if (tovabb)
                    {
                        string titkoskod = Crypto.GeneratePassword(10, 3);
                        cimzett.CimzettKod = strproc.Base64Encode(titkoskod);
                        kodGenList.Add(cimzett.Record);
                    }
                }
                if (kodGenList.Count > 0)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    string hibastr = string.Empty;
                    if (!dbclient.EmailKuldesKodTarol(kodGenList, ref hibastr))
                    {
                        // The wait cursor is cleared before the message box so the box does not
                        // show it; it is cleared again in every case below.
                        Mouse.OverrideCursor = null;
                        MessageBox.Show("Hiba történt az email titkos kódok generálása közben!" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    Mouse.OverrideCursor = null;
                }
                // Ticks are saved before the reload so that the list read back from the database,
                // now carrying the new codes, keeps the same rows ticked.
                KijeloltDolgMent();
                LoadDataToCimzettGrid(0);
            }
            else if (m_KivalTipusSzures == 1)
            {
                // Every ticked row is handled here regardless of Kivalaszthat.
                foreach (EditableEmailCimzettRecord cimzett in CimzettRecords)
                {
                    bool tovabb = true;
                    if (cimzett.Kijelolt)
                    {
                        if (!string.IsNullOrWhiteSpace(cimzett.CimzettKod))
                        {
                            string kerdesstr = cimzett.CimzettNev + Environment.NewLine + "Ennek a címzettnek már generált korábban kódot.";
                            kerdesstr = kerdesstr + Environment.NewLine + "Amennyiben újra generálja, a továbbiakban kiküldött listákat csak ezzel az új kóddal tudja megnyitni, így ismét ki kell küldeni a kódot.";
                            kerdesstr = kerdesstr + Environment.NewLine + "Generáljam újra?";
                            tovabb = MessageBox.Show(kerdesstr, "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                        }
                        if (tovabb)
                        {
                            string titkoskod = Crypto.GeneratePassword(10, 3);
                            cimzett.CimzettKod = strproc.Base64Encode(titkoskod);

                            string hibastr = string.Empty;
                            // A failed save shows its error but does not stop the loop, and the
                            // row keeps the new code in memory.
                            if (!dbclient.EmailCimzettekMuv(cimzett.EmailCimzettekRecord, 1,ref hibastr))
                            {
                                MessageBox.Show("Hiba történt a jelszó generálás közben!" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// E-mails each chosen recipient the stored code, filling the JelszoMailSzoveg template,
        /// and logs every successful send through EmailNaploMuv.
        /// </summary>
        private void KuldButton_Click(object sender, RoutedEventArgs e)
        {
            Bceg ceginfo = dbclient.GetBcegAdatForList();
            // In list mode every ticked row is checked before anything is sent; the first row
            // without an address or a code stops the whole send.
            if (m_Kivalaszthat)
            {
                bool tovabb = true;
                foreach (EditableEmailCimzettRecord cimzett in CimzettRecords)
                {
                    if (cimzett.Kijelolt)
                    {
                        if (string.IsNullOrEmpty(cimzett.CimzettEmail))
                        {
                            MessageBox.Show(cimzett.CimzettNev + Environment.NewLine + "Nincs kitöltve a címzett email címe!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            tovabb = false;
                            break;
                        }
                        if (string.IsNullOrEmpty(cimzett.CimzettKod))
                        {
                            MessageBox.Show(cimzett.CimzettNev + Environment.NewLine + "Még nem generálta a címzett jelszavát!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            tovabb = false;
                            break;
                        }
                    }
                }
                if (!tovabb)
                {
                    return;
                }
                Mouse.OverrideCursor = Cursors.Wait;
                // The delegate shares tovabb with this method through the closure: a send failure
                // sets it to false and breaks out of the loop, and the check after Execute then
                // suppresses the success message. Rows before the failure have already been sent
                // and logged.
                ProgressDialog.ProgressDialogResult result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Emailek küldése...", (bw, we) =>
                {
                    foreach (EditableEmailCimzettRecord cimzett in CimzettRecords)
                    {
                        if (cimzett.Kijelolt)
                        {
                            ProgressDialog.ProgressDialog.Report(bw, cimzett.CimzettNev);
                            MailKuldo mkuldo = new MailKuldo(smtp, cimzett.CimzettEmail);
                            mkuldo.Targy = "Bérszámfejtéssel kapcsolatos információk";
                            string szoveg = prgvar.JelszoMailSzoveg;
                            // The placeholders $nev, $cegnev and $jelszo become the recipient
                            // name, the company name and the decoded code; Base64Decode reverses
                            // the encoding done when the code was generated.
                            szoveg = szoveg.Replace("$nev", cimzett.CimzettNev);
                            szoveg = szoveg.Replace("$cegnev", ceginfo.ceg_nev);
                            szoveg = szoveg.Replace("$jelszo", strproc.Base64Decode(cimzett.CimzettKod));
                            mkuldo.MailSzoveg = szoveg;
                            mkuldo.CimzettNev = cimzett.CimzettNev;
                            string hibastr = string.Empty;
                            if (!mkuldo.Kuld(ref hibastr))
                            {
                                MessageBox.Show(cimzett.CimzettNev + Environment.NewLine + "Hiba történt az email küldés közben :" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                tovabb = false;
                                break;
                            }
                            else
                            {
                                EmailNaplo rec = new EmailNaplo()
                                {
                                    kruserid = prgvar.Aktuseradat.kruserid,
                                    cimzett_email = cimzett.CimzettEmail,
                                    kuldes_ido = DateTime.Now,
                                    cimzett_nev = cimzett.CimzettNev,
                                    level_targy = mkuldo.Targy

                                };
                                // Each sent e-mail gets one log entry with the current user,
                                // address, name, subject and time.
                                dbclient.EmailNaploMuv(rec, 0, ref hibastr);
                            }
                        }
                    }
                }, ProgressDialog.ProgressDialogSettings.WithSubLabel);
                Mouse.OverrideCursor = null;
                if (tovabb)
                {
                    MessageBox.Show("Az email küldés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            else
            {
                // Single-row mode checks both fields without stopping at the first failure, so
                // both error messages can appear before nothing is sent.
                bool tovabb = true;
                EditableEmailCimzettRecord cimzett = (EditableEmailCimzettRecord)CimzettRecords.CurrentItem;
                if (string.IsNullOrEmpty(cimzett.CimzettEmail))
                {
                    MessageBox.Show(cimzett.CimzettNev + Environment.NewLine + "Nincs kitöltve a címzett email címe!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    tovabb = false;
                }
                if (string.IsNullOrEmpty(cimzett.CimzettKod))
                {
                    MessageBox.Show(cimzett.CimzettNev + Environment.NewLine + "Még nem generálta a címzett jelszavát!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    tovabb = false;
                }
                if (tovabb)
                {
                    MailKuldo mkuldo = new MailKuldo(smtp, cimzett.CimzettEmail);
                    mkuldo.Targy = "Bérszámfejtéssel kapcsolatos információk";
                    string szoveg = prgvar.JelszoMailSzoveg;
                    szoveg = szoveg.Replace("$nev", cimzett.CimzettNev);
                    szoveg = szoveg.Replace("$cegnev", ceginfo.ceg_nev);
                    szoveg = szoveg.Replace("$jelszo", strproc.Base64Decode(cimzett.CimzettKod));
                    mkuldo.MailSzoveg = szoveg;
                    mkuldo.CimzettNev = cimzett.CimzettNev;
                    string hibastr = string.Empty;
                    if (!mkuldo.Kuld(ref hibastr))
                    {
                        MessageBox.Show(cimzett.CimzettNev + Environment.NewLine + "Hiba történt az email küldés közben :" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        tovabb = false;
                    }
                    else
                    {
                        EmailNaplo rec = new EmailNaplo()
                        {
                            kruserid = prgvar.Aktuseradat.kruserid,
                            cimzett_email = cimzett.CimzettEmail,
                            kuldes_ido = DateTime.Now,
                            cimzett_nev = cimzett.CimzettNev,
                            level_targy = mkuldo.Targy

                        };
                        dbclient.EmailNaploMuv(rec, 0, ref hibastr);
                        MessageBox.Show("Az email küldés sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
            }

        }
        /// <summary>
        /// Turns on e-mail sending for recipients. In list mode every ticked row must have an
        /// address, otherwise nothing is changed and the grid is reloaded on success; in single
        /// mode only the current row's flag is set in memory, without a reload.
        /// </summary>
        private void EngedelyButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_Kivalaszthat)
            {
                if (MessageBox.Show("Biztos engedélyezni szeretné minden kijelölt dolgvozónál az email küldést?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    bool email_hiany = false;
                    foreach (EditableEmailCimzettRecord cimzett in CimzettRecords)
                    {
                        if (cimzett.Kijelolt)
                        {
                            if (string.IsNullOrWhiteSpace(cimzett.CimzettEmail))
                            {
                                email_hiany = true;
                                break;
                            }
                        }
                    }
                    if (email_hiany)
                    {
                        MessageBox.Show("A kijelöltek között van olyan, akinek nincs kitöltve az email címe. Az engedélyezés előtt töltse ki az email címeket!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        // The ids come from the whole backing collection, which holds the same
                        // rows as the view since no filter is set on the view here.
                        List<int> cimzettidk = m_Cimzettek.Where(d => d.Kijelolt).Select(d => d.CimzettId).ToList();
                        string hibastr = string.Empty;
                        Mouse.OverrideCursor = Cursors.Wait;
                        if (!dbclient.EmailKuldesEngedelyez(cimzettidk, 1,ref hibastr))
                        {
                            Mouse.OverrideCursor = null;
                            MessageBox.Show("Hiba történt az email küldés engedélyezése közben!" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        Mouse.OverrideCursor = null;
                        // Saves the ticks so the reloaded list, which carries the new permission
                        // flags, keeps the same rows ticked.
                        KijeloltDolgMent();
                        LoadDataToCimzettGrid(0);
                    }
                }
            }
            else
            {
                List<int> cimzettidk = new List<int>();
                string hibastr = string.Empty;
                EditableEmailCimzettRecord cimzett = (EditableEmailCimzettRecord)CimzettRecords.CurrentItem;
                cimzettidk.Add(cimzett.CimzettId);
                if (!dbclient.EmailKuldesEngedelyez(cimzettidk, 1, ref hibastr))
                {
                    Mouse.OverrideCursor = null;
                    MessageBox.Show("Hiba történt az email küldés engedélyezése közben!" + Environment.NewLine + hibastr, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                else
                    ((EditableEmailCimzettRecord)CimzettRecords.CurrentItem).KellEmail = true;
            }
        }
        /// <summary>
        /// Copies the ids of the rows ticked in the view into m_MarKivalasztottDolgIdk, replacing
        /// its contents. It does nothing before the first load (no view yet) or when Kivalaszthat
        /// is false.
        /// </summary>
        private void KijeloltDolgMent()
        {
            if (m_Kivalaszthat)
            {
                if (CimzettRecords != null)
                {
                    m_MarKivalasztottDolgIdk.Clear();
                    foreach (EditableEmailCimzettRecord cimzett in CimzettRecords)
                    {
                        if (cimzett.Kijelolt)
                            m_MarKivalasztottDolgIdk.Add(cimzett.CimzettId);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false to the caller of ShowDialog and closes the window.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Checks every ticked row for an enabled send flag, an address and, when attachments are
        /// encrypted, a generated code, stopping at the first failure. At least one row must be
        /// ticked before the dialog closes with true.
        /// </summary>
        private void TovabbButton_Click(object sender, RoutedEventArgs e)
        {
            bool tovabb = true;
            int kijelcimzettssz = 0;
            foreach (EditableEmailCimzettRecord cimzett in CimzettRecords)
            {
                if (cimzett.Kijelolt)
                {
                    if (!cimzett.KellEmail)
                    {
                        MessageBox.Show(cimzett.CimzettNev + Environment.NewLine + "Nincs engedélyezve az email küldés!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        tovabb = false;
                        break;
                    }
                    if (string.IsNullOrEmpty(cimzett.CimzettEmail))
                    {
                        MessageBox.Show(cimzett.CimzettNev + Environment.NewLine + "Nincs kitöltve a címzett email címe!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        tovabb = false;
                        break;
                    }
                    // A code is required only when the SMTP setting has CsatoltFajlKodolt equal to
                    // 1.
                    if (smtp.CsatoltFajlKodolt == 1)
                    {
                        if (string.IsNullOrEmpty(cimzett.CimzettKod))
                        {
                            MessageBox.Show(cimzett.CimzettNev + Environment.NewLine + "Még nem generálta a címzett jelszavát!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                            tovabb = false;
                            break;
                        }
                    }
                    kijelcimzettssz++;
                }
            }
            if (tovabb)
            {
                // Reached only when every ticked row passed, so zero here means nothing was ticked
                // at all.
                if (kijelcimzettssz == 0)
                {
                    MessageBox.Show("Nincs kijelöve egyetlen címzett sem!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    tovabb = false;
                }
            }
            if (tovabb)
            {
                DialogResult = true;
            }
        }
#endregion
    }
}
#pragma warning restore 1591
