/*
 * Shows invoices in an upper grid and the payments recorded against each in a lower grid, keeps
 * each invoice's unpaid gross as its gross minus the sum of its payments, and lets the user add,
 * edit and delete both through modal popups. Data comes from the berdataprovider given to the
 * constructor: LoadDataToGrid fills m_AtalanySzamlas and then calls LoadDataToKiegyGrid for the
 * current invoice, and the grid's selection handler calls LoadDataToKiegyGrid again on every
 * change. NavonlineDigest and EgyNavInvFeldolgoz fetch outbound invoices month by month from the
 * online invoice service into navlekertlist for a review popup, and the grids are reloaded when it
 * closes. Invoices with an unpaid gross are exported to an xlsx sheet that is saved or mailed.
 * AtalanySzamlakBetolt reads the same column layout back to add invoices and payments, and
 * PdfListaIr writes a yearly or quarterly PDF list through BerPdf.
 */
using Spire.Xls.Core.Spreadsheet;
using alteto;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_Atalany.xaml
    /// </summary>
    public partial class wind_Atalany : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data provider used for every load, insert, update and delete in this control; the same
        /// instance is also passed to each popup and editable record so they all work against it.
        /// </summary>
        private berdataprovider dbclient = null;

        #region variable

        /// <summary>
        /// Backing list of the upper grid. This control sets KiegyenlitetlenBrutto on each record
        /// rather than reading it from storage. The export walks this list directly, so the view's
        /// filter and sort do not affect which rows are written.
        /// </summary>
        private ObservableCollection<EditableAtalanySzamlaRecord> m_AtalanySzamlas = null;
        /// <summary>
        /// Holds the payments of the current invoice only; it is cleared and refilled whenever
        /// LoadDataToKiegyGrid runs, and the current invoice's unpaid gross is recomputed from its
        /// KiegyBrutto sum after a payment is added or deleted.
        /// </summary>
        private ObservableCollection<EditableAtalanyKiegyRecord> m_AtalanyKiegys = null;

        /// <summary>
        /// Sort choices for the UI; each Kod matches a case in SzamlaSetOrder, SzamlaKeresSzoveg
        /// and SzamlaKeresTextBox_TextChanged, so a new entry needs a case in all three.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_SzamlaSorrendek = new ObservableCollection<KodTablaClass>()
        { new KodTablaClass() { Kod = 0, Nev = "Számlaszám" } ,
          new KodTablaClass() { Kod = 1, Nev = "Számla kiállítás dátuma" },
          new KodTablaClass() { Kod = 2, Nev = "Vevő neve" } };

        /// <summary>
        /// Starts at 1, so the list first sorts by issue date, newest first, and the search box
        /// matches against the issue date.
        /// </summary>
        private short m_SzamlaSorrend = 1;
        private string m_SzamlaKeresett = string.Empty;

        private bool m_CsakAzAktualis = true;
        private bool m_NincsSortores = false;
        /// <summary>
        /// Sorting, filtering and the current item that every button handler reads all live on
        /// these views, not on the backing collections.
        /// </summary>
        private ICollectionView m_AtalanySzamlasView = null;
        private ICollectionView m_AtalanyKiegysView = null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Filled by EgyNavInvFeldolgoz while NavonlineDigest runs, cleared at the start of each
        /// download and handed to the review popup.
        /// </summary>
        private List<OnlineSzamlaAdatok> navlekertlist = new List<OnlineSzamlaAdatok>();
        private bool m_CsakKiegyenlitetlen = false;
        /// <summary>
        /// Mail settings read when an email export starts; the send loop reuses them for the
        /// attachment flag and for each MailKuldo.
        /// </summary>
        private SmptBeallitas smtp;
        /// <summary>
        /// Company record rebuilt on each export click; its SablonId and CimzettIdk preselect the
        /// mail template and recipients, and they receive the user's new choice.
        /// </summary>
        private EditableBcegRecord m_AltparRecord;
        private List<EditableEmailCimzettRecord> m_Cimzettek = new List<EditableEmailCimzettRecord>();
        /// <summary>
        /// Tarolhat reports true while this count is zero.
        /// </summary>
        private int m_ErrorCount = 0;


        private bool m_Modosit = false;
        private EditableEmailSablonRecord m_SablonKuldeshez;
        private short m_CimzettTipus;

        /// <summary>
        /// Export choices: with code 0 the sheet is saved to a file the user picks and then opened;
        /// with code 1 it is mailed. ExportButton_Click branches on m_ExportTipus using these
        /// codes.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_ExportTipusok = new ObservableCollection<KodTablaClass>() {
            new KodTablaClass() { Kod = 0, Nev = "Kiegyenlítetlen számlák exportálása fájlba" } ,
            new KodTablaClass() { Kod = 1, Nev = "Kiegyenlítetlen számlák küldése emailben" } };

        private short m_ExportTipus = 0;
        #endregion
        #region constructor
        /// <summary>
        /// The two collections and their default views must exist before LoadDataToGrid runs,
        /// because that method clears m_AtalanySzamlas and sorts through AtalanySzamlaRecords.
        /// </summary>
        public wind_Atalany(berdataprovider DBClient)
        {
            InitializeComponent();
            // XAML bindings resolve against this control's own properties, such as
            // AtalanySzamlaRecords, CsakKiegyenlitetlen and SzamlaKeresSzoveg.
            DataContext = this;

            this.dbclient = DBClient;

            m_AtalanySzamlas = new ObservableCollection<EditableAtalanySzamlaRecord>();
            m_AtalanyKiegys = new ObservableCollection<EditableAtalanyKiegyRecord>();
            AtalanySzamlaRecords = CollectionViewSource.GetDefaultView(m_AtalanySzamlas);
            AtalanyKiegyRecords = CollectionViewSource.GetDefaultView(m_AtalanyKiegys);

            // With CsakAzAktualis still true, this loads the invoices for prgvar.Aktidoszak_id,
            // sorts them by issue date and fills the payment grid for the first invoice.
            LoadDataToGrid(null);
            // Wrapping is switched on here to match the initial NincsSortores value of false.
            UpdateCellStyles(true);
        }

        /// <summary>
        /// Rebuilds the TextBlock style of the vevonev column. With wrapping on, long customer
        /// names flow onto several lines. With it off they are cut with an ellipsis, and a tooltip
        /// bound to SzamlaVevoNev shows the full name. Nothing happens while vevonev is null.
        /// </summary>
        private void UpdateCellStyles(bool isWrappingEnabled)
        {
            if (vevonev != null)
            {
                // A new Style is built on every call because a WPF style that is already in use is
                // sealed and cannot take new setters.
                var style = new Style(typeof(TextBlock));

                if (isWrappingEnabled)
                {
                    style.Setters.Add(new Setter(TextBlock.TextWrappingProperty, TextWrapping.Wrap));
                    style.Setters.Add(new Setter(TextBlock.TextTrimmingProperty, TextTrimming.None));
                    // When the whole name is already visible, the tooltip is cleared so the name
                    // does not appear twice.
                    style.Setters.Add(new Setter(ToolTipProperty, null));
                }
                else
                {
                    style.Setters.Add(new Setter(TextBlock.TextWrappingProperty, TextWrapping.NoWrap));
                    style.Setters.Add(new Setter(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis));
                    style.Setters.Add(new Setter(ToolTipProperty, new Binding() { Path = new PropertyPath("SzamlaVevoNev") }));
                }

                // Assigning a new ElementStyle is what makes the change appear on rows that are
                // already displayed.
                vevonev.ElementStyle = style;
            }
        }


        #endregion
        #region public delegate

        /// <summary>
        /// The setter also raises VanSzamla, so controls bound to that flag re-evaluate after every
        /// reload.
        /// </summary>
        public ICollectionView AtalanySzamlaRecords
        {
            get => m_AtalanySzamlasView;
            set
            {
                m_AtalanySzamlasView = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AtalanySzamlaRecords)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VanSzamla)));
            }
        }

        public ICollectionView AtalanyKiegyRecords
        {
            get => m_AtalanyKiegysView;
            set
            {
                m_AtalanyKiegysView = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AtalanyKiegyRecords)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VanKiegy)));
            }
        }

        /// <summary>
        /// Turning the flag on installs SzurtFilterRecords on the invoice view, which hides rows
        /// with nothing left to pay; turning it off removes the filter. The early return avoids
        /// swapping the filter when the value has not changed.
        /// </summary>
        public bool CsakKiegyenlitetlen
        {
            get => m_CsakKiegyenlitetlen;
            set
            {
                if (m_CsakKiegyenlitetlen == value) return;
                m_CsakKiegyenlitetlen = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CsakKiegyenlitetlen)));
                if (!m_CsakKiegyenlitetlen)
                {
                    AtalanySzamlaRecords.Filter = null;
                }
                else
                {
                    AtalanySzamlaRecords.Filter = new Predicate<object>(SzurtFilterRecords);
                }
            }
        }

        /// <summary>
        /// Keeps a row while its unpaid gross is non-zero, so an overpaid invoice with a negative
        /// remainder still shows; any object that is not an invoice record is dropped.
        /// </summary>
        private bool SzurtFilterRecords(object obj)
        {
            if (!(obj is EditableAtalanySzamlaRecord szamla)) return false;

            return szamla.KiegyenlitetlenBrutto != 0;
        }

        public bool Tarolhat
        {
            get { return m_ErrorCount == 0; }
        }

        public bool Modosit
        {
            get => m_Modosit;
            set
            {
                m_Modosit = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Modosit)));
            }
        }

        /// <summary>
        /// Returns false both when the list has not been created and when it is empty.
        /// </summary>
        public bool VanSzamla
        {
            get
            {
                if (m_AtalanySzamlas == null) return false;
                return m_AtalanySzamlas.Count > 0;
            }
        }

        public bool VanKiegy
        {
            get
            {
                if (m_AtalanyKiegys == null) return false;
                return m_AtalanyKiegys.Count > 0;
            }
        }

        /// <summary>
        /// Rebuilds the invoice list from the provider. All payments are fetched once and summed
        /// per szamla_id, so each row's unpaid gross is its gross minus its payments: a 100000
        /// invoice with payments of 30000 and 20000 gets 50000. After sorting, the first row
        /// becomes current and its payments fill the lower grid; when the list is empty,
        /// LoadDataToKiegyGrid(0) runs instead.
        /// </summary>
        private void LoadDataToGrid(EditableAtalanySzamlaRecord aktrec)
        {
            m_AtalanySzamlas.Clear();
            // CsakAzAktualis is passed to the query together with the current period id; changing
            // it in the UI runs this method again.
            List<AtalanySzamla> pLista = dbclient.GetAllAtalanySzamla(prgvar.Aktidoszak_id, CsakAzAktualis);
            List<AtalanyKiegy> pLista2 = dbclient.GetAllAtalanyKiegy();

            foreach (AtalanySzamla pp in pLista)
            {
                EditableAtalanySzamlaRecord pEditRec = new EditableAtalanySzamlaRecord(dbclient, pp);
                // Searches all payments for each invoice; when none match, Sum gives 0 and the
                // unpaid amount equals the gross.
                var kiegy = pLista2.Where(ki => ki.szamla_id == pp.szamla_id);
                pEditRec.KiegyenlitetlenBrutto = pp.szamla_brutto - kiegy.Sum(ki => ki.kiegy_brutto);
                m_AtalanySzamlas.Add(pEditRec);
            }

            // Assigning the view through the property setter raises the change events for the grid
            // and for VanSzamla.
            AtalanySzamlaRecords = CollectionViewSource.GetDefaultView(m_AtalanySzamlas);
            // The sort is applied before MoveCurrentToFirst so that the row made current is the
            // first one in display order.
            SzamlaSetOrder();
            AtalanySzamlaRecords.Refresh();
            AtalanySzamlaRecords.MoveCurrentToFirst();
            EditableAtalanySzamlaRecord aktsz = (EditableAtalanySzamlaRecord)AtalanySzamlaRecords.CurrentItem;
            if (aktsz != null)
            {
                LoadDataToKiegyGrid(aktsz.SzamlaId);
            }
            else
            {
                LoadDataToKiegyGrid(0);
            }
        }

        /// <summary>
        /// Replaces the lower grid's contents with the payments of one invoice id and makes the
        /// first payment current.
        /// </summary>
        private void LoadDataToKiegyGrid(int szamlaid)
        {
            m_AtalanyKiegys.Clear();
            List<AtalanyKiegy> pLista = dbclient.GetAllKiegyForAtalanySzamla(szamlaid);

            foreach (AtalanyKiegy pp in pLista)
            {
                EditableAtalanyKiegyRecord pEditRec = new EditableAtalanyKiegyRecord(dbclient, pp);
                m_AtalanyKiegys.Add(pEditRec);
            }

            // Reassigning the view raises VanKiegy, so controls that depend on having payments
            // re-evaluate.
            AtalanyKiegyRecords = CollectionViewSource.GetDefaultView(m_AtalanyKiegys);
            AtalanyKiegyRecords.Refresh();
            AtalanyKiegyRecords.MoveCurrentToFirst();
        }

        /// <summary>
        /// Changing the sort code also raises SzamlaKeresSzoveg, whose hint text depends on it. The
        /// sort itself is applied by the combo's SelectionChanged handler through SzamlaSetOrder.
        /// </summary>
        public short SzamlaSorrend
        {
            get { return m_SzamlaSorrend; }
            set
            {
                m_SzamlaSorrend = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SzamlaSorrend)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SzamlaKeresSzoveg)));
            }
        }

        /// <summary>
        /// Both code tables are static, so every instance of this control shares the same lists.
        /// </summary>
        public ObservableCollection<KodTablaClass> ExportTipusok => m_ExportTipusok;

        public short ExportTipus
        {
            get { return m_ExportTipus; }
            set
            {
                m_ExportTipus = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ExportTipus)));
            }
        }

        public ObservableCollection<KodTablaClass> SzamlaSorrendek => m_SzamlaSorrendek;

        public string SzamlaKeresett
        {
            get => m_SzamlaKeresett;
            set
            {
                m_SzamlaKeresett = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SzamlaKeresett)));
            }
        }

        /// <summary>
        /// Hint text for the search box, chosen by the same code as the sort; an unknown code
        /// yields an empty string.
        /// </summary>
        public string SzamlaKeresSzoveg
        {
            get
            {
                switch (m_SzamlaSorrend)
                {
                    case 0:
                        return "Keresés a számlaszámra";
                    case 1:
                        return "Keresés a kiállítás dátumra";
                    case 2:
                        return "Keresés a vevő nevére";
                }
                return "";
            }
        }

        /// <summary>
        /// Moves to the first invoice, in current view order, whose field chosen by m_SzamlaSorrend
        /// starts with the typed text; number and name are compared case-insensitively. For
        /// example, "ab" matches the number "ABC123" because its first two characters upper-cased
        /// are "AB". An empty box leaves the selection alone.
        /// </summary>
        private void SzamlaKeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var szov = (sender as TextBox).Text;
            if (szov != "")
            {
                switch (m_SzamlaSorrend)
                {
                    case 0:
                        foreach (EditableAtalanySzamlaRecord szamla in AtalanySzamlaRecords)
                        {
                            // Taking no more than the field's own length keeps Substring inside a
                            // value shorter than the typed text; such a value is then compared
                            // whole, so it cannot match.
                            if (szamla.SzamlaSzam.Substring(0, Math.Min(szov.Length, szamla.SzamlaSzam.Length)).ToUpper() == szov.ToUpper())
                            {
                                AtalanySzamlaRecords.MoveCurrentTo(szamla);
                                // After the view's current item moves, the grid is scrolled so
                                // that its selected row is visible.
                                AtalanySzamlaDataGrid.ScrollIntoView(AtalanySzamlaDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableAtalanySzamlaRecord szamla in AtalanySzamlaRecords)
                        {
                            // The issue date is compared through its default ToString text, at
                            // most 11 characters of it, so the typed text has to follow the
                            // current culture's date format.
                            if (szamla.SzamlaKiallDat.ToString().Substring(0, Math.Min(szov.Length, 11)) == szov.ToUpper())
                            {
                                AtalanySzamlaRecords.MoveCurrentTo(szamla);
                                AtalanySzamlaDataGrid.ScrollIntoView(AtalanySzamlaDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 2:
                        foreach (EditableAtalanySzamlaRecord szamla in AtalanySzamlaRecords)
                        {
                            if (szamla.SzamlaVevoNev.Substring(0, Math.Min(szov.Length, szamla.SzamlaVevoNev.Length)).ToUpper() == szov.ToUpper())
                            {
                                AtalanySzamlaRecords.MoveCurrentTo(szamla);
                                AtalanySzamlaDataGrid.ScrollIntoView(AtalanySzamlaDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                }
            }
        }

        private void SzamlaSorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SzamlaSetOrder();
        }

        /// <summary>
        /// Replaces the single sort description on the invoice view: code 0 sorts by number
        /// ascending, 1 by issue date descending and 2 by customer name descending. Any other code
        /// leaves the existing sort in place.
        /// </summary>
        private void SzamlaSetOrder()
        {
            switch (m_SzamlaSorrend)
            {
                case 0:
                    AtalanySzamlaRecords.SortDescriptions.Clear();
                    AtalanySzamlaRecords.SortDescriptions.Add(new SortDescription("SzamlaSzam", ListSortDirection.Ascending));
                    break;
                case 1:
                    AtalanySzamlaRecords.SortDescriptions.Clear();
                    AtalanySzamlaRecords.SortDescriptions.Add(new SortDescription("SzamlaKiallDat", ListSortDirection.Descending));
                    break;
                case 2:
                    AtalanySzamlaRecords.SortDescriptions.Clear();
                    AtalanySzamlaRecords.SortDescriptions.Add(new SortDescription("SzamlaVevoNev", ListSortDirection.Descending));
                    break;
            }

        }

        /// <summary>
        /// Changing the flag reloads both grids from the provider, because this flag goes into the
        /// query rather than into a view filter.
        /// </summary>
        public bool CsakAzAktualis
        {
            get => m_CsakAzAktualis;
            set
            {
                if (m_CsakAzAktualis == value) return;
                m_CsakAzAktualis = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CsakAzAktualis)));
                EditableAtalanySzamlaRecord aktrec = (EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem;
                LoadDataToGrid(aktrec);
            }
        }

        /// <summary>
        /// The value is inverted before it is passed on: true here means wrapping is switched off.
        /// </summary>
        public bool NincsSortores
        {
            get => m_NincsSortores;
            set
            {
                if (m_NincsSortores == value) return;
                m_NincsSortores = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NincsSortores)));
                UpdateCellStyles(!m_NincsSortores);
            }
        }

        /// <summary>
        /// Opens the invoice popup on a fresh record flagged as new. The popup does the saving, and
        /// AtalanySzamlaPopup_Closed brings the saved record into the grid.
        /// </summary>
        private void UjSzamlaButton_Click(object sender, RoutedEventArgs e)
        {
            AtalanySzamlaPopup inkw = new AtalanySzamlaPopup(dbclient, new EditableAtalanySzamlaRecord(dbclient));
            inkw.Owner = Window.GetWindow(this);
            inkw.WindowTitle = "Új számla";
            inkw.AtalanySzamlaRecord.UjAtalanySzamla = true;
            inkw.Closed += AtalanySzamlaPopup_Closed;
            inkw.ShowDialog();
        }

        /// <summary>
        /// Runs after the invoice popup closes; the handler first detaches itself from the closed
        /// window. It acts only on a true DialogResult, for both new and edited invoices.
        /// </summary>
        private void AtalanySzamlaPopup_Closed(object sender, EventArgs e)
        {
            if (sender is AtalanySzamlaPopup inkw)
            {
                inkw.Closed -= AtalanySzamlaPopup_Closed;

                if (inkw.DialogResult.HasValue && inkw.DialogResult.Value)
                {
                    decimal kiegytotal;

                    if (inkw.AtalanySzamlaRecord.UjAtalanySzamla)
                    {
                        // The list gets its own editable wrapper built around the saved Record,
                        // not the popup's record object.
                        var szamlarecord = new EditableAtalanySzamlaRecord(dbclient, inkw.AtalanySzamlaRecord.Record);
                        m_AtalanySzamlas.Add(szamlarecord);
                        // Making the new invoice current lets the unpaid amount below be set on
                        // it.
                        AtalanySzamlaRecords.MoveCurrentTo(szamlarecord);
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AtalanySzamlaRecords)));
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VanSzamla)));
                    }
                    else
                    {
                        // An edited invoice is already the object in the list, so refreshing the
                        // view is enough to re-sort and redraw it.
                        AtalanySzamlaRecords.Refresh();
                    }

                    // Recomputes the current invoice's unpaid gross from the payments loaded in
                    // the lower grid; for example, gross 80000 with loaded payments of 50000 gives
                    // 30000.
                    kiegytotal = m_AtalanyKiegys.Select(ki => ki.KiegyBrutto).Sum();
                    ((EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem).KiegyenlitetlenBrutto = ((EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem).SzamlaBrutto - kiegytotal;
                }
            }
        }

        private void SzamlaModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_AtalanySzamlasView.CurrentItem != null)
            {
                AtalanySzamlaPopup inkw = new AtalanySzamlaPopup(dbclient, (EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem);
                inkw.Owner = Window.GetWindow(this);
                inkw.WindowTitle = "Számla módosítása";
                inkw.AtalanySzamlaRecord.UjAtalanySzamla = false;
                inkw.Closed += AtalanySzamlaPopup_Closed;
                inkw.ShowDialog();
            }
        }

        /// <summary>
        /// Deletion is refused while the provider reports payments for the invoice, so those
        /// payments must be removed first. After the user confirms, AtalanySzamlaMuv with code 2
        /// deletes the invoice, and the row is removed locally only if that call succeeds.
        /// </summary>
        private void SzamlaTorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableAtalanySzamlaRecord akt = (EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem;
            if (akt != null)
            {
                if (dbclient.VanKiegyAtalanySzamlahoz(akt.SzamlaId))
                {
                    MessageBox.Show("A számla nem törölhető, van kiegyenlítés rögzítve hozzá!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                string err = string.Empty;
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    if (!dbclient.AtalanySzamlaMuv(akt.Record, 2, ref err))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                    else
                    {
                        m_AtalanySzamlas.Remove(akt);
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AtalanySzamlaRecords)));
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VanSzamla)));
                    }
                }
            }
        }
        /// <summary>
        /// Opens the download popup preset to the current calendar quarter. The quarter is (month −
        /// 1) / 3 + 1 in integer arithmetic, and its first month is (quarter − 1) × 3 + 1. For
        /// month 8 this gives quarter 3, so the range runs from the first day of month 7 to the
        /// last day of month 9, which DaysInMonth supplies.
        /// </summary>
        private void LetoltButton_Click(object sender, RoutedEventArgs e)
        {
            OnlineSzamlaPopup inkw = new OnlineSzamlaPopup();
            inkw.Owner = Window.GetWindow(this);
            inkw.WindowTitle = "Nav online számlák letöltése";
            // Switches the popup to this control's mode through its Atalanyadozas flag.
            inkw.Atalanyadozas = true;


            // Az aktuális negyedév meghatározása
            int negyedev = (DateTime.Today.Month - 1) / 3 + 1;
            // A negyedév éve az aktuális év
            int eve = DateTime.Today.Year;


            // Negyedév kezdő hónapja: (negyedév - 1) * 3 + 1
            int startMonth = (negyedev - 1) * 3 + 1;


            inkw.Kezddat = new DateTime(eve, startMonth, 1);
            inkw.Vegdat = new DateTime(eve, (startMonth + 2), DateTime.DaysInMonth(eve, (startMonth + 2)));
            inkw.Closed += OnlineSzamlaPopup_Closed;
            inkw.ShowDialog();
        }
        /// <summary>
        /// Once the user confirms the range, NavonlineDigest fills navlekertlist. An empty list
        /// gets an information message; otherwise a review popup shows the downloaded invoices, and
        /// closing it reloads the grids.
        /// </summary>
        private void OnlineSzamlaPopup_Closed(object sender, EventArgs e)
        {
            if (sender is OnlineSzamlaPopup inkw)
            {
                inkw.Closed -= OnlineSzamlaPopup_Closed;

                if (inkw.DialogResult.HasValue && inkw.DialogResult.Value)
                {
                    string error = string.Empty;
                    if (NavonlineDigest(inkw.Kezddat, inkw.Vegdat, ref error))
                    {
                        if (navlekertlist.Count == 0)
                        {
                            MessageBox.Show("Nincs a feltételeknek megfelelő letölthető számla", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            OnlineAtalanySzamlaMutatPopup inkw2 = new OnlineAtalanySzamlaMutatPopup(dbclient, navlekertlist);
                            inkw2.Owner = App.Current.MainWindow;
                            inkw2.WindowTitle = "Nav online számlák";
                            inkw2.Closed += SzamlaMutatPopup_Closed;
                            inkw2.ShowDialog();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt a számlák letöltése közben!" + Environment.NewLine + error, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Reloads both grids from the provider after the review popup closes, whatever the user
        /// did in it.
        /// </summary>
        private void SzamlaMutatPopup_Closed(object sender, EventArgs e)
        {
            if (sender is OnlineAtalanySzamlaMutatPopup inkw)
            {
                inkw.Closed -= SzamlaMutatPopup_Closed;
                LoadDataToGrid(null);
            }
        }

        /// <summary>
        /// Downloads outbound invoice summaries for kezddat..vegdat one month at a time. The client
        /// is set up from the company record (user name, password, keys and the first 8 characters
        /// of the tax number) and from the constants in prgvar. Page 1 of each month is requested
        /// first, then pages 2 through availablePage. Inside a progress dialog, each summary
        /// becomes an OnlineSzamlaAdatok that is passed to EgyNavInvFeldolgoz. The result is false
        /// if any page request or item fails.
        /// </summary>
        public bool NavonlineDigest(DateTime kezddat, DateTime vegdat, ref string err)
        {
            try
            {
                // Clearing first means the review popup shows only invoices from this download.
                navlekertlist.Clear();
                Bceg bceg = dbclient.GetBcegAdatForList();
                EditableBcegRecord pBcegRecord = new EditableBcegRecord(dbclient, bceg);

                bool ret = true;
                navonline.onlineinvoice on = new navonline.onlineinvoice();
                on.baseurl = prgvar.GetNavonlineurl(false);
                on.username = pBcegRecord.NavUserNev;
                on.password = pBcegRecord.NavJelszo;
                on.key = pBcegRecord.NavKulcs;
                on.keyexch = pBcegRecord.NavCsKulcs;
                on.taxnumber = pBcegRecord.CegAdoszam.SafeSubstring(0, 8);
                on.softwareId = prgvar.NavsoftwareId;
                on.softwareName = prgvar.NavsoftwareName;
                on.softwareDevContact = prgvar.NavsoftwareDevContact;
                on.softwareDevName = prgvar.NavsoftwareDevName;
                on.softwareMainVersion = prgvar.NavMainPrgver;
                on.softwareOperation = prgvar.NavsoftwareOperation;

                Boolean bbreak = false;

                string errx = string.Empty;
                // Months are walked by number within kezddat's year. For a range from the first
                // day of month 7 to the last day of month 9, i takes 7, 8 and 9: the first month
                // starts at kezddat, the last ends at vegdat and the months between are whole.
                for (int i = kezddat.Month; i <= vegdat.Month; i++)
                {
                    DateTime honap_kezddat = new DateTime(kezddat.Year, i, 1);
                    DateTime honap_vegdat = new DateTime(kezddat.Year, i, DateTime.DaysInMonth(kezddat.Year, i));
                    if (i == kezddat.Month) { honap_kezddat = kezddat; }
                    if (i == vegdat.Month)
                    {
                        honap_vegdat = vegdat;
                    }

                    string progtitle = honap_vegdat.ToString("yyyy.MM.dd") + "-" + honap_vegdat.ToString("yyyy.MM.dd");



                    // If the first-page request fails, the connection error message is set and the
                    // result becomes false, but the loop still tries the remaining months.
                    if (on.GetDigest(1, honap_kezddat, honap_vegdat, "OUTBOUND"))
                    {
                        int osszoldal = 0;
                        // A month whose digest list is null is skipped without opening a progress
                        // dialog.
                        if (on.digest.invoiceDigestResult.invoiceDigest != null)
                        {
                            foreach (var inv in on.digest.invoiceDigestResult.invoiceDigest)
                            {
                                osszoldal++;
                            }

                            // Each item is processed inside the worker lambda of
                            // ProgressDialog.Execute. The lambda captures ret, errx and on, and
                            // their values after Execute returns carry the page's outcome.
                            ProgressDialog.ProgressDialogResult ppp = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Letöltés " + progtitle, (bw, we) =>
                            {
                                int x = 0;
                                string err1 = string.Empty;
                                foreach (var inv in on.digest.invoiceDigestResult.invoiceDigest)
                                {
                                    err1 = string.Empty;
                                    // Gross is the HUF VAT amount plus the HUF net amount. A
                                    // payment date equal to DateTime.MinValue falls back to the
                                    // issue date, null customer fields become empty strings, and
                                    // the payment-method flags stay false until EgyNavInvFeldolgoz
                                    // reads the full invoice.
                                    OnlineSzamlaAdatok pp = new OnlineSzamlaAdatok()
                                    {
                                        CustumerAdoszam = inv.customerTaxNumber == null ? "" : inv.customerTaxNumber,
                                        CustumerCegNev = inv.customerName == null ? "" : inv.customerName,
                                        SzamlaKiallDat = inv.invoiceIssueDate,
                                        FizHatarido = inv.paymentDate != DateTime.MinValue ? inv.paymentDate : inv.invoiceIssueDate,
                                        Szamlaszam = inv.invoiceNumber,
                                        Brutto = inv.invoiceVatAmountHUF + inv.invoiceNetAmountHUF,
                                        Netto = inv.invoiceNetAmountHUF,
                                        Keszpenzes = false,
                                        BankKartyas = false,
                                        EgyebFizetesiMod = false,
                                        EgyszerusitettSzamla = inv.invoiceCategory == "SIMPLIFIED"
                                    };
                                    // Using &= keeps ret false once any item has failed, while the
                                    // remaining items are still processed.
                                    ret &= EgyNavInvFeldolgoz(on, pp, ref err1);
                                    x++;
                                    errx += err1;
                                    // Progress is 100 × x / osszoldal in integer arithmetic; item
                                    // 3 of 12, for example, reports 25. A true return means the
                                    // user cancelled, which ends this page's loop.
                                    if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, Convert.ToInt32((100 * x) / osszoldal), "Feldolgozás {0}/{1}...", x, osszoldal))
                                    {
                                        bbreak = true;
                                        break;
                                    }
                                }
                            }, new ProgressDialog.ProgressDialogSettings(true, true, false));

                            // Further pages are requested one after another on the same client.
                            // Each page is counted and processed from on.digest before the next
                            // request is made.
                            if (on.digest.invoiceDigestResult.availablePage > 1)
                            {
                                for (int j = 2; j <= on.digest.invoiceDigestResult.availablePage; j++)
                                {
                                    // A failed request for a later page makes the result false,
                                    // but the loop still counts and processes whatever on.digest
                                    // holds afterwards.
                                    ret &= on.GetDigest(j, honap_kezddat, honap_vegdat, "OUTBOUND");
                                    osszoldal = 0;
                                    foreach (var inv in on.digest.invoiceDigestResult.invoiceDigest)
                                    {
                                        osszoldal++;
                                    }

                                    ProgressDialog.ProgressDialogResult ppp2 = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Letöltés " + progtitle, (bw, we) =>
                                    {
                                        int x = 0;
                                        string err2;
                                        foreach (var inv in on.digest.invoiceDigestResult.invoiceDigest)
                                        {
                                            err2 = string.Empty;
                                            OnlineSzamlaAdatok pp = new OnlineSzamlaAdatok()
                                            {
                                                CustumerAdoszam = inv.customerTaxNumber == null ? "" : inv.customerTaxNumber,
                                                CustumerCegNev = inv.customerName == null ? "" : inv.customerName,
                                                SzamlaKiallDat = inv.invoiceIssueDate,
                                                FizHatarido = inv.paymentDate != DateTime.MinValue ? inv.paymentDate : inv.invoiceIssueDate,
                                                Szamlaszam = inv.invoiceNumber,
                                                Brutto = inv.invoiceVatAmountHUF + inv.invoiceNetAmountHUF,
                                                Netto = inv.invoiceNetAmountHUF,
                                                Keszpenzes = false,
                                                BankKartyas = false,
                                                EgyebFizetesiMod = false,
                                                EgyszerusitettSzamla = inv.invoiceCategory == "SIMPLIFIED"
                                            };
                                            ret &= EgyNavInvFeldolgoz(on, pp, ref err2);
                                            x++;
                                            errx += err2;
                                            if (ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, Convert.ToInt32((100 * x) / osszoldal), "Feldolgozás {0}/{1}...", x, osszoldal))
                                            {
                                                bbreak = true;
                                                break;
                                            }
                                        }
                                    }, new ProgressDialog.ProgressDialogSettings(true, true, false));
                                }
                            }

                            // err receives all per-item errors gathered so far; errx accumulates
                            // them across months.
                            err = errx;
                        }
                    }
                    else
                    {
                        // This text replaces err, so item errors already placed there from earlier
                        // months are lost.
                        err = "A megadott adatokkal nem lehet kapcsolatot kiépíteni a NAV szerveréhez!";
                        ret = false;
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                // Any exception ends the whole download; its message becomes err, and the invoices
                // already in navlekertlist stay there.
                err= ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Completes one downloaded invoice. If its number is already stored, it returns true
        /// without adding it, so only numbers not yet stored reach navlekertlist. Otherwise it
        /// fetches the full invoice and sets the cash, card or other flags from the first
        /// InvoiceType item of whichever data object is filled, InvoiceData or InvoiceData30. The
        /// invoice is added with its digest values even when the full request fails.
        /// </summary>
        public bool EgyNavInvFeldolgoz(navonline.onlineinvoice on, OnlineSzamlaAdatok szamla, ref string err)
        {
            try
            {
                err = string.Empty;
                bool ret = true;
                if (dbclient.AtalanySzamlaszamExists(szamla.Szamlaszam)) { return ret; }
                if (on.GetInvOutbund(szamla.Szamlaszam))
                {
                    if (on.InvoiceData != null)
                    {
                        if (on.InvoiceData.invoiceMain.Items.Length > 0)
                        {

                            // Only a first item whose runtime type is named InvoiceType is read;
                            // any other kind leaves the flags as they were.
                            if (on.InvoiceData.invoiceMain.Items[0].GetType().Name == "InvoiceType")
                            {
                                var pinv = on.InvoiceData.invoiceMain.Items[0] as navonline.InvoiceType;
                                // This text check matters because an absent paymentMethod element
                                // would still give the property its enum default, which could set
                                // a flag wrongly.
                                if (on.Invoicexml.Contains("paymentMethod"))
                                {
                                    szamla.Keszpenzes = pinv.invoiceHead.invoiceDetail.paymentMethod == navonline.PaymentMethodType.CASH;
                                    szamla.BankKartyas = pinv.invoiceHead.invoiceDetail.paymentMethod == navonline.PaymentMethodType.CARD;
                                    szamla.EgyebFizetesiMod = pinv.invoiceHead.invoiceDetail.paymentMethod == navonline.PaymentMethodType.OTHER;
                                }
                            }
                        }

                    }
                    else
                        if (on.InvoiceData30 != null)
                    {

                        if (on.InvoiceData30.invoiceMain.Items.Length > 0)
                        {

                            if (on.InvoiceData30.invoiceMain.Items[0].GetType().Name == "InvoiceType")
                            {
                                var pinv = on.InvoiceData30.invoiceMain.Items[0] as navonline30.InvoiceType;
                                if (on.Invoicexml.Contains("paymentMethod"))
                                {
                                    szamla.Keszpenzes = pinv.invoiceHead.invoiceDetail.paymentMethod == navonline30.PaymentMethodType.CASH;
                                    szamla.BankKartyas = pinv.invoiceHead.invoiceDetail.paymentMethod == navonline30.PaymentMethodType.CARD;
                                    szamla.EgyebFizetesiMod = pinv.invoiceHead.invoiceDetail.paymentMethod == navonline30.PaymentMethodType.OTHER;
                                }
                                // For a simplified invoice whose digest gross was zero, the
                                // amounts are rebuilt from each SummarySimplifiedType entry, and
                                // the last entry wins. With gross 12700 and a VAT content of
                                // 0.2126, VAT is round(12700 × 0.2126) = 2700, so net is 10000 and
                                // gross 12700. When the rate is not given as VAT content, aafa
                                // stays 0 and net equals gross.
                                if ((szamla.Brutto == 0) && (szamla.EgyszerusitettSzamla))
                                {
                                    foreach (var aitem in pinv.invoiceSummary.Items)
                                    {
                                        if (aitem.GetType().Name == "SummarySimplifiedType")
                                        {
                                            var vinv = aitem as navonline30.SummarySimplifiedType;
                                            decimal aafa = 0;
                                            if (vinv.vatRate.ItemElementName == navonline30.ItemChoiceType2.vatContent)
                                            {
                                                // The value is converted from its string form, and
                                                // Convert.ToDecimal parses that string using the
                                                // current culture.
                                                aafa = Convert.ToDecimal(vinv.vatRate.Item.ToString());
                                            }
                                            var btotal = vinv.vatContentGrossAmountHUF;
                                            // Math.Round without a mode rounds a half to the even
                                            // neighbour, so 2700.5 becomes 2700.
                                            var avat = Math.Round(btotal * aafa, 0);
                                            szamla.Netto = btotal - avat;
                                            szamla.Brutto = szamla.Netto + avat;

                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                navlekertlist.Add(szamla);
                return ret;

            }
            catch (Exception ex)
            {
                // The invoice number and a line break are appended so that errors from many
                // invoices read as one list once NavonlineDigest joins them.
                err = ex.Message + " " + szamla.Szamlaszam + Environment.NewLine;
                return false;
            }
        }

        /// <summary>
        /// Opens a new payment for the current invoice, prefilled with what is still unpaid: gross
        /// 100000 with 60000 already recorded proposes 40000. The net proposal is likewise the
        /// invoice net minus the net already paid, both totals coming from the provider.
        /// </summary>
        private void UjKiegyButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_AtalanySzamlasView.CurrentItem != null)
            {
                EditableAtalanySzamlaRecord aktszamla = (EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem;
                AtalanyKiegyPopup inkw = new AtalanyKiegyPopup(dbclient, new EditableAtalanyKiegyRecord(dbclient, aktszamla.SzamlaId));
                inkw.Owner = Window.GetWindow(this);
                inkw.WindowTitle = "Új kiegyenlítés";
                inkw.AtalanyKiegyRecord.UjAtalanyKiegy = true;
                inkw.AtalanyKiegyRecord.SzamlaBrutto = aktszamla.SzamlaBrutto;
                inkw.AtalanyKiegyRecord.SzamlaNetto = aktszamla.SzamlaNetto;
                inkw.AtalanyKiegyRecord.KiegyBrutto = aktszamla.SzamlaBrutto - dbclient.AtalanySzamlaEddigKiegyBrutto(aktszamla.SzamlaId,0);
                inkw.AtalanyKiegyRecord.KiegyNetto = aktszamla.SzamlaNetto - dbclient.AtalanySzamlaEddigKiegyNetto(aktszamla.SzamlaId, 0);
                inkw.Closed += AtalanyKiegyPopup_Closed;
                inkw.ShowDialog();
            }
        }

        /// <summary>
        /// After a new payment is saved, it is added and made current, and the invoice's unpaid
        /// gross is recomputed from all loaded payments. An edited payment is already in the list,
        /// so only the view is refreshed.
        /// </summary>
        private void AtalanyKiegyPopup_Closed(object sender, EventArgs e)
        {
            if (sender is AtalanyKiegyPopup inkw)
            {
                inkw.Closed -= AtalanyKiegyPopup_Closed;

                if (inkw.DialogResult.HasValue && inkw.DialogResult.Value)
                {
                    if (inkw.AtalanyKiegyRecord.UjAtalanyKiegy)
                    {
                        var kiegyrecord = new EditableAtalanyKiegyRecord(dbclient, inkw.AtalanyKiegyRecord.Record);
                        m_AtalanyKiegys.Add(kiegyrecord);
                        AtalanyKiegyRecords.MoveCurrentTo(kiegyrecord);

                        // For example, gross 100000 with loaded payments of 40000 and 25000 leaves
                        // 35000.
                        decimal kiegytotal = m_AtalanyKiegys.Select(ki => ki.KiegyBrutto).Sum();
                        ((EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem).KiegyenlitetlenBrutto = ((EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem).SzamlaBrutto - kiegytotal;
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AtalanyKiegyRecords)));
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VanKiegy)));
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AtalanySzamlaRecords)));
                    }
                    else
                    {
                        AtalanyKiegyRecords.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless both an invoice and a payment are current; the invoice's gross and
        /// net go to the popup along with the payment record.
        /// </summary>
        private void KiegyModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_AtalanySzamlasView.CurrentItem != null)
            {
                EditableAtalanySzamlaRecord aktszamla = (EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem;
                if (m_AtalanyKiegysView.CurrentItem != null)
                {
                    AtalanyKiegyPopup inkw = new AtalanyKiegyPopup(dbclient, (EditableAtalanyKiegyRecord)m_AtalanyKiegysView.CurrentItem);
                    inkw.Owner = Window.GetWindow(this);
                    inkw.WindowTitle = "Kiegyenlítés módosítása";
                    inkw.AtalanyKiegyRecord.UjAtalanyKiegy = false;
                    inkw.AtalanyKiegyRecord.SzamlaBrutto = aktszamla.SzamlaBrutto;
                    inkw.AtalanyKiegyRecord.SzamlaNetto = aktszamla.SzamlaNetto;
                    inkw.Closed += AtalanyKiegyPopup_Closed;
                    inkw.ShowDialog();
                }
            }
        }

        /// <summary>
        /// After confirmation, deletes the current payment with code 2. On success it removes the
        /// payment locally and recomputes the current invoice's unpaid gross; for example, gross
        /// 100000 with remaining payments of 30000 gives 70000.
        /// </summary>
        private void KiegyTorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableAtalanyKiegyRecord akt = (EditableAtalanyKiegyRecord)m_AtalanyKiegysView.CurrentItem;
            if (akt != null)
            {
                string err = string.Empty;
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    if (!dbclient.AtalanyKiegyMuv(akt.Record, 2, ref err))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                    else
                    {
                        m_AtalanyKiegys.Remove(akt);
                        decimal kiegytotal = m_AtalanyKiegys.Select(ki => ki.KiegyBrutto).Sum();
                        ((EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem).KiegyenlitetlenBrutto = ((EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem).SzamlaBrutto - kiegytotal;
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AtalanyKiegyRecords)));
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VanKiegy)));
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AtalanySzamlaRecords)));
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Has the same effect as SzamlaSorrendCombo_SelectionChanged: it reapplies the sort for
        /// m_SzamlaSorrend.
        /// </summary>
        private void szamlasorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SzamlaSetOrder();
        }

        /// <summary>
        /// Keeps the lower grid in step with the upper one: every selection change reloads the
        /// current invoice's payments from the provider, or calls LoadDataToKiegyGrid(0) when no
        /// invoice is current.
        /// </summary>
        private void AtalanySzamlaDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EditableAtalanySzamlaRecord aktszamla = (EditableAtalanySzamlaRecord)m_AtalanySzamlasView.CurrentItem;
            if (aktszamla != null)
            {
                LoadDataToKiegyGrid(aktszamla.SzamlaId);
            }
            else
            {
                LoadDataToKiegyGrid(0);
            }
        }

        /// <summary>
        /// Asks for the period first, then for the PDF file name. The default name is ListaDirCeg
        /// plus a fixed title and today's date in yyyyMMdd form, and the second dialog may change
        /// it and choose whether to display the file. Eves == 1 asks for a yearly list; otherwise
        /// the list is quarterly.
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            AtalanyListaPopup inkw = new AtalanyListaPopup(dbclient);
            inkw.WindowTitle = "Átalányadozó egyéni vállalkozó lista";
            inkw.Owner = Window.GetWindow(this);
            if (inkw.ShowDialog() == true)
            {
                string pdffilename = prgvar.ListaDirCeg + "Átalányadozó egyéni vállalkozó_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ListaNevBeker inkw2 = new ListaNevBeker(pdffilename);
                inkw2.Owner = Window.GetWindow(this);
                inkw2.WindowTitle = "Átalányadozó egyéni vállalkozó lista";
                if (inkw2.ShowDialog() == true)
                {
                    bool megjeleit = inkw2.Megjelenit;
                    pdffilename = inkw2.FileNev;
                    PdfListaIr(pdffilename, megjeleit, inkw.Ev, inkw.Negyedev, inkw.Eves == 1);
                }
            }
        }

        /// <summary>
        /// Writes the list only when the provider returns rows for the period. An empty selection
        /// counts as a failure and shows the error message with an empty detail.
        /// </summary>
        private void PdfListaIr(string FileNev, bool Megjelenit, short ev, short negyedev, bool eves)
        {

            var ppdf = new BerPdf(FileNev, dbclient);
            string err = string.Empty;
            var ret = true;
            var adat = dbclient.AtalanyListaAdatLevalogat(eves, ev, negyedev);
            if (adat.Count > 0)
            {
                ret = ppdf.AtalanyListaIr(adat, eves, ev, negyedev, ref err);
            }
            else
            {
                ret = false;
            }
            if (ret)
            {
                if (Megjelenit)
                {
                    prgvar.PdfView(FileNev, false);
                }
                else
                {
                    MessageBox.Show("A lista létrehozása sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show("Hiba történt lista létrehozása közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Exports invoices whose unpaid gross is non-zero to an xlsx sheet. For type 0 the user
        /// picks the file, which is opened afterwards. For type 1 the mail settings are checked and
        /// a template and recipients chosen, the sheet is written under the default name, and a
        /// per-recipient copy is mailed. Nothing is written unless the chosen branch set rendben.
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {

            bool rendben = false;
            Bceg cegadat = dbclient.GetBcegAdatForList();
            // Without stored company data an empty record is used, so the template and recipient
            // preselection start empty.
            if (cegadat == null) m_AltparRecord = new EditableBcegRecord(dbclient);
            else m_AltparRecord = new EditableBcegRecord(dbclient, cegadat);
            // The default file name starts with the first 8 characters of the tax number so the
            // import can recognise the company; without stored company data these parts are
            // empty.
            string XlsName = prgvar.ListaDirCeg + (cegadat?.ceg_adoszam ?? "").SafeSubstring(0, 8) + "_"+strproc.CegNevToXmlNev(cegadat?.ceg_nev ?? "") +"_"+DateTime.Today.ToString("yyyyMMdd")+".xlsx";
            if (m_ExportTipus == 1) //emailben küldeni a listát
            {
                smtp = dbclient.SmtpKiolvasKiolvas();
                // KuldesMod 0 requires server, user and password to be filled in; other modes skip
                // this check.
                if (smtp.KuldesMod == 0)
                {
                    if (string.IsNullOrWhiteSpace(smtp.Kiszolgalo) || string.IsNullOrWhiteSpace(smtp.Felhasznalo) || string.IsNullOrWhiteSpace(smtp.Jelszo))
                    {
                        MessageBox.Show("Amennyiben emailben szeretné a létrehozott fájlt elküldeni, előbb töltse ki a Paraméterek menüpont alatt az Email küldés beállításait!", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                }
                var wageb = new EmailKuldBeker(dbclient, false)
                {
                    WindowTitle = "Kiegyenlítetlen számlák küldése emailben",
                    Owner = Window.GetWindow(this),
                    DolgozonakKuldheto = false,
                    KijeloltCimzettek = m_AltparRecord.CimzettIdk
                };
                // The recipient dialog opens only when SablonComboTolt succeeds, starting from
                // m_AltparRecord.SablonId.
                if (wageb.SablonComboTolt(m_AltparRecord.SablonId))
                {
                    var result2 = wageb.ShowDialog();
                    if (result2 == true)
                    {
                        bool megjelit = wageb.Megjelenit;
                        m_CimzettTipus = wageb.KivalTipusSzures;
                        m_SablonKuldeshez = wageb.SablonRecord;
                        m_AltparRecord.SablonId = m_SablonKuldeshez.SablonId;
                        m_Cimzettek.Clear();
                        // The stored recipient ids are replaced by those of the recipients just
                        // chosen, in step with m_Cimzettek, which the send loop reads.
                        m_AltparRecord.CimzettIdk.Clear();
                        foreach (var item in wageb.CimzettekKuldeshez)
                        {
                            m_Cimzettek.Add(item);
                            m_AltparRecord.CimzettIdk.Add(item.CimzettId);
                        }
                        rendben = true;
                    }
                }
            }
            else
            {
                // For a file export the suggested name is the default built above, and the user
                // may change both folder and name.
                Microsoft.Win32.SaveFileDialog saveFileDialog1 = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog1.InitialDirectory = prgvar.ListaDirCeg;
                saveFileDialog1.Title = "Adja meg a létrehozandó fájl nevét";
                saveFileDialog1.FileName = XlsName;
                saveFileDialog1.Filter = "XLSX Fájlok (*.xlsx)|*.xlsx;";
                var result2 = saveFileDialog1.ShowDialog();
                if (result2 == true)
                {
                    XlsName = saveFileDialog1.FileName;
                    rendben = true;
                }
            }
            if (rendben)
            {
                string _errormess = string.Empty;
                try
                {


                    MyExcelCella _cella;
                    // The header row is written to row 1 in bold, with columns 1 to 15; the
                    // payment headers repeat four times as date/amount pairs.
                    var xls = new BerCsvcreate("", "");
                    xls.FileName = XlsName;
                    // Fejlécek
                    _cella = new MyExcelCella();
                    _cella.FontBold = true;
                    xls.CellaIr(1, 1, "Számlaszám");
                    xls.CellaFont(1, 1, _cella);
                    xls.CellaIr(1, 2, "Kiállítás dátuma");
                    xls.CellaFont(1, 2, _cella);
                    xls.CellaIr(1, 3, "Fizetési határidő");
                    xls.CellaFont(1, 3, _cella);
                    xls.CellaIr(1, 4, "Vevő neve");
                    xls.CellaFont(1, 4, _cella);
                    xls.CellaIr(1, 5, "Vevő adószáma");
                    xls.CellaFont(1, 5, _cella);
                    xls.CellaIr(1, 6, "Bruttó érték");
                    xls.CellaFont(1, 6, _cella);
                    xls.CellaIr(1, 7, "Nettó érték");
                    xls.CellaFont(1, 7, _cella);
                    xls.CellaIr(1, 8, "Kiegyenlítés dátuma");
                    xls.CellaFont(1, 8, _cella);
                    xls.CellaIr(1, 9, "Kiegyenlítés összege");
                    xls.CellaFont(1, 9, _cella);
                    xls.CellaIr(1, 10, "Kiegyenlítés dátuma");
                    xls.CellaFont(1, 10, _cella);
                    xls.CellaIr(1, 11, "Kiegyenlítés összege");
                    xls.CellaFont(1, 11, _cella);
                    xls.CellaIr(1, 12, "Kiegyenlítés dátuma");
                    xls.CellaFont(1, 12, _cella);
                    xls.CellaIr(1, 13, "Kiegyenlítés összege");
                    xls.CellaFont(1, 13, _cella);
                    xls.CellaIr(1, 14, "Kiegyenlítés dátuma");
                    xls.CellaFont(1, 14, _cella);
                    xls.CellaIr(1, 15, "Kiegyenlítés összege");
                    xls.CellaFont(1, 15, _cella);

                    // Data rows start at row 2 under the header, and the row number advances only
                    // when an invoice is written, so no blank rows appear.
                    int sorszam = 2;
                    foreach (var aszamla in m_AtalanySzamlas)
                    {
                        // Only invoices with a non-zero unpaid gross are written, taken from the
                        // backing list regardless of the grid's filter or sort.
                        if (aszamla.KiegyenlitetlenBrutto != 0)
                        {
                            xls.CellaIr(sorszam, 1, aszamla.SzamlaSzam);
                            xls.CellaIr(sorszam, 2, aszamla.SzamlaKiallDat);
                            xls.CellaIgazit(sorszam, 2, 1); // 1: balra igazítás
                            xls.CellaIr(sorszam, 3, aszamla.SzamlaFizHatarido);
                            xls.CellaIgazit(sorszam, 3, 1);
                            // Customer name and tax number go through CellaIr1 rather than
                            // CellaIr.
                            xls.CellaIr1(sorszam, 4, aszamla.SzamlaVevoNev);
                            xls.CellaIr1(sorszam, 5, aszamla.SzamlaVevoAdoszam);
                            xls.CellaIgazit(sorszam, 5, 1);
                            xls.CellaIr(sorszam, 6, aszamla.SzamlaBrutto);
                            xls.CellaIgazit(sorszam, 6, 3); // 3: jobbra igazítás
                            xls.CellaIr(sorszam, 7, aszamla.SzamlaNetto);
                            xls.CellaIgazit(sorszam,7, 3);
                            // Columns 8 to 15 are only aligned and left empty, in four date/amount
                            // pairs. AtalanySzamlakBetolt reads payments back from these pairs,
                            // starting at column 8.
                            xls.CellaIgazit(sorszam, 8, 1);
                            xls.CellaIgazit(sorszam, 9, 3);
                            xls.CellaIgazit(sorszam, 10, 1);
                            xls.CellaIgazit(sorszam, 11, 3);
                            xls.CellaIgazit(sorszam, 12, 1);
                            xls.CellaIgazit(sorszam, 13, 3);
                            xls.CellaIgazit(sorszam, 14, 1);
                            xls.CellaIgazit(sorszam, 15, 3);
                            sorszam++;
                        }
                    }

                    for (int oo = 1; oo < 15; oo++)
                    {
                        xls.AutoFitColum(oo);
                    }

                    xls.SaveasXlsx();
                }
                catch (Exception ex)
                {
                    // Any failure while building or saving the sheet shows the full exception and
                    // clears rendben, so the file is neither opened nor mailed.
                    MessageBox.Show("Hiba történt az export fájl létrehozása közben:" + Environment.NewLine + ex.ToString(), "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    rendben = false;
                }

                if (rendben)
                {
                    if (m_ExportTipus == 0)
                    {
                        System.Diagnostics.Process.Start(XlsName);
                    }
                    else
                    {
                        var result3 = MessageBox.Show("Küldhetem az emailt a listával?", "Kérdés", MessageBoxButton.OKCancel);
                        if (result3 == MessageBoxResult.OK)
                        {
                            // Sends one mail per selected recipient inside a progress dialog whose
                            // sub-label shows each recipient's name.
                            ProgressDialog.ProgressDialogResult qqq = ProgressDialog.ProgressDialog.Execute(App.Current.MainWindow, "Emailek küldése...", (bw, we) =>
                            {
                                foreach (EditableEmailCimzettRecord aujcim in m_Cimzettek)
                                {
                                    ProgressDialog.ProgressDialog.Report(bw, aujcim.CimzettNev);
                                    string csatoltfilenev = XlsName;
                                    // Each recipient gets a separate copy under
                                    // ListaDirCegKuldott, named after the export with the current
                                    // time down to milliseconds inserted before the extension, so
                                    // the copies have different names.
                                    string csatoltfilenev2 = prgvar.ListaDirCegKuldott + Path.GetFileNameWithoutExtension(csatoltfilenev) + DateTime.Now.ToString("HHmmssfff") + Path.GetExtension(csatoltfilenev);
                                    // With CsatoltFajlKodolt set to 1, the attachment is a zip
                                    // instead. Its password is the result of Base64Decode on the
                                    // recipient's CimzettKod, and the sheet is added to the zip's
                                    // root folder.
                                    if (smtp.CsatoltFajlKodolt == 1)
                                    {
                                        csatoltfilenev2 = prgvar.ListaDirCegKuldott + Path.GetFileNameWithoutExtension(csatoltfilenev) + DateTime.Now.ToString("HHmmssfff") + ".zip";
                                        using (var zip = new Ionic.Zip.ZipFile())
                                        {
                                            zip.Password = strproc.Base64Decode(aujcim.CimzettKod);
                                            zip.AddFile(csatoltfilenev, ".");
                                            zip.Save(csatoltfilenev2);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            File.Copy(csatoltfilenev, csatoltfilenev2);
                                        }
                                        catch (Exception e2)
                                        {
                                            MessageBox.Show("Hiba történt a fájl másolása közben: " + e2.ToString(), "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                            break;
                                        }
                                    }
                                    MailKuldo mailkuldo = new MailKuldo(smtp, aujcim.CimzettEmail);
                                    mailkuldo.Targy = m_SablonKuldeshez.SablonTargy;
                                    string mailszoveg = m_SablonKuldeshez.SablonSzoveg;
                                    // In the template text, $nev becomes the recipient's name and
                                    // $cegnev the company name, which is empty when no company
                                    // data is stored.
                                    mailszoveg = mailszoveg.Replace("$nev", aujcim.CimzettNev);
                                    mailszoveg = mailszoveg.Replace("$cegnev", cegadat?.ceg_nev ?? "");
                                    mailkuldo.MailSzoveg = mailszoveg;
                                    mailkuldo.CimzettNev = aujcim.CimzettNev;
                                    mailkuldo.FileNev = csatoltfilenev2;
                                    // A failed send stops the loop and clears rendben, so the
                                    // success message is skipped. A successful send is written to
                                    // the email log with code 0.
                                    if (!mailkuldo.Kuld(ref _errormess))
                                    {
                                        MessageBox.Show(aujcim.CimzettNev + Environment.NewLine + "Hiba történt az email küldés közben :" + Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                                        rendben = false;
                                        break;
                                    }
                                    else
                                    {
                                        // email rögzítése az email naplóba
                                        var emailnaplo = new EmailNaplo()
                                        {
                                            kruserid = prgvar.Aktuseradat.kruserid,
                                            cimzett_email = aujcim.CimzettEmail,
                                            kuldes_ido = DateTime.Now,
                                            cimzett_nev = aujcim.CimzettNev,
                                            level_targy = mailkuldo.Targy

                                        };
                                        dbclient.EmailNaploMuv(emailnaplo, 0, ref _errormess);
                                    }
                                }
                            }, ProgressDialog.ProgressDialogSettings.WithSubLabel);
                            if (rendben)
                            {
                                MessageBox.Show("Az emailek küldése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }
                }
            }
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            // The open dialog starts in the program's folder and lists xlsx files.
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog()
            {
                DefaultExt = ".xlsx",
                Filter = "xlsx fájlok (.xlsx)|*.xlsx",
                InitialDirectory = mproc.ExePath()

            };
            var result = openFileDialog1.ShowDialog();
            if (result == true)
            {
                string XlsName = openFileDialog1.FileName;
                var aktcegadat = dbclient.GetBcegAdatForList();
                // A file name shorter than 8 characters is rejected before Substring is applied to
                // it. The required prefix, the first 8 characters of the company tax number, is
                // the one ExportButton_Click puts at the start of its default name.
                if (Path.GetFileName(XlsName).Length < 8 || Path.GetFileName(XlsName).Substring(0, 8) != aktcegadat.ceg_adoszam.Substring(0, 8))
                {
                    MessageBox.Show("A kiválasztott fájl nem az aktuális cég adatait tartalmazza, ezért nem tölthető be! ", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {

                    string error1 = string.Empty;
                    List<string> hibalist = new List<string>();
                    // A true result can still come with messages in hibalist; these are then shown
                    // as warnings in a non-modal window in place of the success message.
                    if (AtalanySzamlakBetolt(XlsName, ref error1, ref hibalist))
                    {
                        if (hibalist.Count > 0)
                        {
                            HibauzWindow window = new HibauzWindow();
                            window.WindowTitle = "Számlák beolvasása során talált figyelmeztetések";
                            window.Owner = Window.GetWindow(this);
                            window.Hibauzenetek = hibalist;
                            window.Show();
                        }
                        else
                        {
                            MessageBox.Show("A számlák betöltése sikeresen megtörtént.", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                    else
                    {
                        // On failure, an exception text takes priority over hibalist; without one,
                        // only the row messages are shown.
                        if (!string.IsNullOrWhiteSpace(error1))
                        {
                            MessageBox.Show("Hiba történt számlák beolvasása közben:" + Environment.NewLine + error1, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            if (hibalist.Count > 0)
                            {
                                HibauzWindow window = new HibauzWindow();
                                window.WindowTitle = "Számlák beolvasása során talált hibák";
                                window.Owner = Window.GetWindow(this);
                                window.Hibauzenetek = hibalist;
                                window.Show();
                            }
                        }
                    }
                    // The grids are reloaded from the provider in every case that gets past the
                    // file-name check, so they show whatever the import managed to store.
                    LoadDataToGrid(null);
                }
            }
        }

        /// <summary>
        /// Reads the first worksheet from row 2 down, with the invoice number in column 1. An
        /// existing invoice only has its customer name from column 4 updated when it differs. A new
        /// invoice needs valid dates in columns 2 and 3, numbers in columns 6 and 7, and a gross
        /// not below net before it is inserted. Every row still valid then gets its payment pairs
        /// from column 8. Row problems go to hibalist without stopping the import; only an
        /// exception makes the result false, with its text in errormess.
        /// </summary>
        private bool AtalanySzamlakBetolt(string XlsName, ref string errormess, ref List<string> hibalist)
        {
            bool ret = true;
            errormess = string.Empty;

            // The current culture is saved so it can be restored at the end, including after an
            // exception, because the catch does not rethrow.
            CultureInfo culturex = System.Threading.Thread.CurrentThread.CurrentCulture;
            List<string> legvaltozottek = new List<string>();
            try
            {
                // Invariant culture makes number and date conversion during the import independent
                // of the user's regional settings.
                System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                errormess = string.Empty;
                string _errormess = string.Empty;
                // A wait cursor is shown for the whole import and reset to null after the
                // try/catch.
                Mouse.OverrideCursor = Cursors.Wait;
                var aktcegadat = dbclient.GetBcegAdatForList();
                Spire.Xls.Workbook wb = new Spire.Xls.Workbook();
                wb.LoadFromFile(XlsName);
                Spire.Xls.Worksheet ws = wb.Worksheets[0];
                bool okes = true;
                // LastRow is the last used row; rows whose first cell holds no text are skipped
                // without a message.
                for (int sor = 2; sor <= ws.LastRow; sor++)
                {
                    okes = true;
                    var aadat = ws.Range[sor, 1];
                    if (aadat.HasString)
                    {
                        AtalanySzamla aszamla = new AtalanySzamla();
                        aszamla.szamla_szam = aadat.Value2.ToString();
                        if (dbclient.AtalanySzamlaszamExists(aszamla.szamla_szam))
                        {
                            var adat2 = ws.Range[sor, 4]; // vevő neve
                            if (adat2.HasString)
                            {
                                var regiszamla = dbclient.GetAtalanySzamla(aszamla.szamla_szam);
                                if (regiszamla != null)
                                {
                                    // A changed name is saved with code 1 and also reported in
                                    // hibalist, old and new name included, so the user sees what
                                    // changed.
                                    if (regiszamla.szamla_vevonev != adat2.Value2.ToString())
                                    {
                                        string vnev = regiszamla.szamla_vevonev;
                                        regiszamla.szamla_vevonev = adat2.Value2.ToString();
                                        _errormess = string.Empty;
                                        if (!dbclient.AtalanySzamlaMuv(regiszamla, 1, ref _errormess))
                                        {
                                            hibalist.Add(aszamla.szamla_szam + ":" + _errormess);
                                            okes = false;
                                        }
                                        else
                                        {
                                            hibalist.Add(aszamla.szamla_szam + " vevő neve változott régi név:" + vnev + " új nev:" + regiszamla.szamla_vevonev);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            var adat2 = ws.Range[sor, 2]; // számlakiállítás dátum
                            // A date cell that cannot be read marks the row invalid, but the
                            // remaining checks still run, so all of a row's problems are reported
                            // together.
                            if (adat2.HasDateTime)
                            {
                                aszamla.szamla_kiall_dat = adat2.DateTimeValue;
                            }
                            else
                            {
                                hibalist.Add(aszamla.szamla_szam + ":Hibás a számla kiállítás dátuma");
                                okes = false;
                            }
                            var adat3 = ws.Range[sor, 3]; // számla fizetési határidő
                            if (adat3.HasDateTime)
                            {
                                aszamla.szamla_fiz_hatarido = adat3.DateTimeValue;
                            }
                            else
                            {
                                hibalist.Add(aszamla.szamla_szam + ":Hibás a fizetési határidő");
                                okes = false;
                            }
                            var adat4 = ws.Range[sor, 4];
                            if (adat4.HasString)
                            {
                                aszamla.szamla_vevonev = adat4.Value2.ToString();
                            }
                            var adat5 = ws.Range[sor, 5];
                            if (adat5.HasString)
                            {
                                aszamla.szamla_vevoadoszam = adat5.Value2.ToString();
                            }
                            var adat6 = ws.Range[sor, 6];
                            if (adat6.HasNumber)
                            {
                                aszamla.szamla_brutto = Convert.ToDecimal(adat6.Value2);
                            }
                            else
                            {
                                hibalist.Add(aszamla.szamla_szam + ":Hibás a bruttó érték" );
                                okes = false;
                            }
                            var adat7 = ws.Range[sor, 7];
                            if (adat7.HasNumber)
                            {
                                aszamla.szamla_netto = Convert.ToDecimal(adat7.Value2);
                            }
                            else
                            {
                                hibalist.Add(aszamla.szamla_szam + ":Hibás a nettó");
                                okes = false;
                            }
                            // A field that failed its number check keeps its default, so this
                            // comparison still runs on rows already marked bad and may only add
                            // one more message.
                            if (aszamla.szamla_brutto < aszamla.szamla_netto)
                            {
                                hibalist.Add(aszamla.szamla_szam + ":A számla bruttó értéke nem lehet kisebb, mint a nettó");
                                okes = false;
                            }
                            if (okes)
                            {
                                _errormess = string.Empty;
                                // New invoices are inserted with code 0, and only when every check
                                // above passed.
                                if (!dbclient.AtalanySzamlaMuv(aszamla, 0, ref _errormess))
                                {
                                    hibalist.Add(aszamla.szamla_szam + ":" + _errormess);
                                    okes = false;
                                }
                            }
                        }
                        // Payments are read for newly inserted invoices and for existing ones
                        // alike, so a sheet whose invoices are already stored adds only the
                        // payments it carries.
                        if (okes)
                        {
                            // The invoice is read back by number to get its szamla_id, which each
                            // payment needs.
                            var atalszamla = dbclient.GetAtalanySzamla(aszamla.szamla_szam);
                            if (atalszamla != null)
                            {
                                var vankiegy = dbclient.GetAllKiegyForAtalanySzamla(atalszamla.szamla_id);
                                var uj = new List<AtalanyKiegy>();
                                decimal regikiegy = vankiegy.Sum(k => k.kiegy_brutto);
                                decimal ujkiegy = 0;
                                // Columns are read in date/amount pairs starting at column 8, for
                                // as long as the date column is before LastColumn. With 15 used
                                // columns the pairs are 8–9, 10–11, 12–13 and 14–15. A pair
                                // without a date or without a number is ignored.
                                for (int oszl = 8; oszl < ws.LastColumn; oszl = oszl + 2)
                                {
                                    var adat8 = ws.Range[sor, oszl]; // kiegyenlítés dátuma
                                    var adat9 = ws.Range[sor, oszl + 1];  // kiegyenlítés bruttó
                                    if (adat8.HasDateTime && adat9.HasNumber)
                                    {
                                        AtalanyKiegy akiegy = new AtalanyKiegy() { szamla_id= atalszamla.szamla_id };
                                        akiegy.kiegy_dat = adat8.DateTimeValue;
                                        akiegy.kiegy_brutto = Convert.ToDecimal(adat9.Value2);
                                        // A payment's net is its gross share of the invoice net,
                                        // rounded away from zero: net 78740, gross 100000 and a
                                        // payment of 50000 give 0.7874 × 50000 = 39370.
                                        akiegy.kiegy_netto =Math.Round(atalszamla.szamla_netto/atalszamla.szamla_brutto*akiegy.kiegy_brutto,MidpointRounding.AwayFromZero);
                                        // Only one payment per day is allowed for an invoice: a
                                        // date already stored, or already taken from an earlier
                                        // pair in the same row, is reported and skipped.
                                        if (vankiegy.Where(k => k.kiegy_dat == akiegy.kiegy_dat).Count() > 0)
                                        {
                                            hibalist.Add(atalszamla.szamla_szam + ":" + akiegy.kiegy_dat.ToString("yyyy.MM.dd") + " ehhez a számlához ilyen dátummal már van kiegyenlítés rögzítve");
                                        }
                                        else
                                        {
                                            if (uj.Where(kk => kk.kiegy_dat == akiegy.kiegy_dat).Count() > 0)
                                            {
                                                hibalist.Add(atalszamla.szamla_szam + ":" + akiegy.kiegy_dat.ToString("yyyy.MM.dd") + " a belovasandó fájlban kétszer szerepel ugyanaz a kiegyenlítés dátum, egy napra csak egy kiegyenlítés lehet, ha több van vonja össze");
                                            }
                                            else
                                            {
                                                uj.Add(akiegy);
                                                ujkiegy = ujkiegy + akiegy.kiegy_brutto;
                                            }
                                        }
                                    }
                                }

                                // If stored and new payments together exceed the invoice gross,
                                // none of the row's new payments are saved: gross 100000 with
                                // 70000 stored and 40000 in the file is rejected.
                                if (regikiegy + ujkiegy > atalszamla.szamla_brutto)
                                {
                                    hibalist.Add(atalszamla.szamla_szam + ": A kiegyenlítések összege meghaladja a számla értékét, a kiegyenlítések nem kerültek rögzítésre");
                                    okes = false;
                                }

                                if (okes)
                                {
                                    foreach (var ujele in uj)
                                    {
                                        // A failed insert is reported, and the remaining payments
                                        // of the row are still inserted.
                                        if (!dbclient.AtalanyKiegyMuv(ujele, 0, ref _errormess))
                                        {
                                            hibalist.Add(atalszamla.szamla_szam + ": kiegyenlítés:" + _errormess);
                                        }
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack, is returned so the caller can show
                // it; rows processed before the exception stay stored.
                errormess = ex.ToString();
                ret = false;
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = culturex;
            Mouse.OverrideCursor = null;
            return ret;
        }
    }
}
