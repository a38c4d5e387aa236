/*
 * Hosts a WPF user control that lists one year's tasks in a sorted grid and lets the user add,
 * edit, delete, mark done and email them. The constructor builds the task-type list before loading
 * the grid, because every loaded row receives a reference to that shared list. The add, edit and
 * type dialogs report back through Closed handlers that unsubscribe themselves and act only on a
 * true DialogResult. The view's current item drives the edit, delete and done actions, and grid
 * selection feeds FeladatRecord. Emailing builds one text from the rows flagged for sending and
 * mails it to each chosen recipient under a progress dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_feladat.xaml
    /// </summary>
    public partial class wind_feladat : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Data access object supplied by the caller; every load, save, delete and email-log call
        /// in this control goes through it.
        /// </summary>
        private berdataprovider dbclient = null;
        /// <summary>
        /// Backing collection of the grid rows; m_FeladatsView is the default view over it, so
        /// removing an item here removes the row from the grid.
        /// </summary>
        private ObservableCollection<EditableFeladatRecord> m_Feladats;
        /// <summary>
        /// Task-type list shared by reference with every row record and with the add dialog;
        /// FeladatokTolt refills this same instance rather than replacing it.
        /// </summary>
        private ObservableCollection<KodTablaClassSorrenddel> m_Feladatok;
        /// <summary>
        /// Year passed to every load; it starts from prgvar.Aktidoszak_id and afterwards changes
        /// only through the Ev setter.
        /// </summary>
        private short m_Ev;
        /// <summary>
        /// Sorted default view over m_Feladats; it is reassigned on every LoadDataToGrid.
        /// </summary>
        private ICollectionView m_FeladatsView = null;
        /// <summary>
        /// Record of the selected row, exposed for binding; it starts as an empty record so that
        /// bindings have a target before any row is selected.
        /// </summary>
        private EditableFeladatRecord m_FeladatRecord;

        /// <summary>
        /// SMTP settings, read again at the start of each send.
        /// </summary>
        private SmptBeallitas smtp;
        /// <summary>
        /// Recipients chosen in the send dialog; cleared and refilled on each send, so earlier
        /// choices don't carry over.
        /// </summary>
        private List<EditableEmailCimzettRecord> m_Cimzettek = new List<EditableEmailCimzettRecord>();
        private EditableEmailSablonRecord m_SablonKuldeshez;
        private short m_CimzettTipus;

        public event PropertyChangedEventHandler PropertyChanged;

        public wind_feladat(berdataprovider DBClient)
        {
            InitializeComponent();
            DataContext = this;
            dbclient = DBClient;
            m_Ev = prgvar.Aktidoszak_id;
            m_Feladats = new ObservableCollection<EditableFeladatRecord>();
            m_FeladatRecord = new EditableFeladatRecord(dbclient);
            m_Feladatok = new ObservableCollection<KodTablaClassSorrenddel>();
            // FeladatokTolt must run before LoadDataToGrid, because each row created there is
            // given m_Feladatok.
            FeladatokTolt();
            LoadDataToGrid(m_Ev);
        }

        /// <summary>
        /// Rebuilds the type list from scratch: first the fixed entries from prgvar.Feladatok, then
        /// one entry per schedulable item read from the database. For those items the code is used
        /// as both Kod and Sorrend, so an item with kod 7 becomes Kod 7, Sorrend 7. Convert.ToInt16
        /// throws if a code can't be converted to a short.
        /// </summary>
        public void FeladatokTolt()
        {
            //alap feladatok betöltése
            m_Feladatok.Clear();
            foreach (KodTablaClassSorrenddel kc in prgvar.Feladatok)
            {
                m_Feladatok.Add(kc);
            }

            List<Utemezheto> m_KodTabla5 = dbclient.GetAllUtemezheto();
            foreach (Utemezheto up in m_KodTabla5)
            {
                m_Feladatok.Add(new KodTablaClassSorrenddel() { Kod = Convert.ToInt16(up.kod), Nev = up.megnevezes, Sorrend = Convert.ToInt16(up.kod) });
            }
        }

        /// <summary>
        /// Az év, amelyben dolgozunk.
        /// </summary>
        public short Ev
        {
            get
            {
                return m_Ev;
            }
            set
            {
                // Only the Ev change is raised here; setting the year does not reload the grid by
                // itself.
                m_Ev = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Ev"));
            }
        }

        /// <summary>
        /// Év időszakokban való kiválasztásához
        /// </summary>
        public List<idoszakwidthparams> Idoszakok
        {
            get { return prgvar.idoszakok; }
        }

        /// <summary>
        /// a grid-en levő listarekordokra vonatkozó view
        /// </summary>
        public ICollectionView FRecords
        {
            get
            {
                return m_FeladatsView;
            }
            set
            {
                // VanFeladat is computed from m_Feladats, so it is raised together with FRecords
                // whenever the view is reassigned.
                m_FeladatsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanFeladat"));
                }
            }
        }

        /// <summary>
        /// Az aktuális Feladat az úgynevezett editableFeladatRecordban
        /// </summary>
        public EditableFeladatRecord FeladatRecord
        {
            get
            {
                return m_FeladatRecord;
            }
            set
            {
                m_FeladatRecord = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FeladatRecord"));
            }
        }

        /// <summary>
        /// visszaadja, hogy van-e nyitott feladat.
        /// </summary>
        public bool VanFeladat
        {
            get
            {
                // An empty list also gives false, so bindings on this hide or disable things when
                // the year has no tasks.
                if (m_Feladats == null) return false;
                return (m_Feladats.Count > 0);
            }
        }

        /// <summary>
        /// Betölti az évhez tartozó feladatlistát.
        /// </summary>
        /// <param name="ev"></param>
        private void LoadDataToGrid(int ev)
        {
            // Clearing first makes each call replace the rows instead of appending to them.
            m_Feladats.Clear();
            List<Feladat> MyFeladats = dbclient.GetAllFeladat(ev);

            foreach (Feladat myfeladat in MyFeladats)
            {
                EditableFeladatRecord newRecord = new EditableFeladatRecord(dbclient, myfeladat);     //editablexsdrekord létrehozása
                newRecord.Feladatok = m_Feladatok;
                m_Feladats.Add(newRecord);
            }
            // GetDefaultView returns the same view object for the same collection instance, and
            // m_Feladats is never replaced, so every load works on one view.
            FRecords = CollectionViewSource.GetDefaultView(m_Feladats);      //Ezzel hozzuk létre a nézetet
            // Set sort order
            SetOrder();

            // Refresh applies the new sort. MoveCurrentToFirst then makes the first sorted row
            // current, which is the row that edit, delete and done act on. With no rows there is
            // no current item.
            FRecords.Refresh();
            FRecords.MoveCurrentToFirst();
        }

        /// <summary>
        /// Meghatározza, hogy milyen alapján növekvő sorrendbe tegyük a feladatlista sorait.
        /// </summary>
        private void SetOrder()
        {
            // The sort keys are cleared first because the same view is reused on every load;
            // otherwise they would accumulate. Rows sort by year, then month, then task order, so
            // two rows in the same month are ordered by FeladatSorrend.
            FRecords.SortDescriptions.Clear();
            FRecords.SortDescriptions.Add(new SortDescription("Ev", ListSortDirection.Ascending));
            FRecords.SortDescriptions.Add(new SortDescription("Honap", ListSortDirection.Ascending));
            FRecords.SortDescriptions.Add(new SortDescription("FeladatSorrend", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Ezzel adjuk hozzá a listához az új feladatot.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HozzaAd_Click(object sender, RoutedEventArgs e)
        {
            // The add dialog receives the working year and the shared type list. ShowDialog blocks
            // until the dialog closes.
            FeladatPopup feladatPopup = new FeladatPopup(dbclient, m_Ev, m_Feladatok);
            feladatPopup.Owner = Window.GetWindow(this);
            feladatPopup.WindowTitle = "Új feladat(ok)";
            feladatPopup.Closed += FeladatPopup_Closed;
            feladatPopup.ShowDialog();
        }

        /// <summary>
        /// A felugró ablak bezárásakor, ha a dialogresult igaz és nem csak a megjegyzés módosult, újratölti a feladatlistát.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FeladatPopup_Closed(object sender, EventArgs e)
        {
            // This handler is shared by the add and edit dialogs. DialogResult is a nullable bool,
            // and the HasValue check guards the cast, so a dialog closed without setting a result
            // counts as a cancel.
            FeladatPopup myPopUp = sender as FeladatPopup;
            if (myPopUp != null)
            {
                myPopUp.Closed -= FeladatPopup_Closed;
                if (myPopUp.DialogResult.HasValue && (bool)myPopUp.DialogResult)
                {
                    if (myPopUp.CsakMegjegyzestModosit == false)
                    {
                        LoadDataToGrid(m_Ev);
                    }
                }
            }
        }

        /// <summary>
        /// módosítás gomb megnyomása. Megnyitja a FeladatPopr ablakot módosítás üzemmódban.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no row is current. The edit dialog receives the row record itself
            // instead of the year and type list.
            if (m_FeladatsView.CurrentItem != null)
            {
                EditableFeladatRecord editrec = (EditableFeladatRecord)m_FeladatsView.CurrentItem;

                FeladatPopup feladatPopup = new FeladatPopup(dbclient, editrec);
                feladatPopup.Owner = Window.GetWindow(this);
                feladatPopup.WindowTitle = "Feladat módosítáas";
                feladatPopup.Closed += FeladatPopup_Closed;
                feladatPopup.ShowDialog();
            }
        }

        /// <summary>
        /// Törlés gomb megnyomásának eseménykezelője. Törli a kijelölt feladatot és kiveszi a listából.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_FeladatsView.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableFeladatRecord editrec = (EditableFeladatRecord)m_FeladatsView.CurrentItem;
                    string errormess = string.Empty;
                    // The row leaves m_Feladats only after FeladatMuv with operation code 2
                    // returns true. On failure the row stays, and the error text filled through
                    // the ref parameter is shown.
                    if (dbclient.FeladatMuv(editrec.Record, 2, ref errormess) == false)
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    else
                    {
                        // Removing the item from the source collection updates the view. The
                        // events make VanFeladat re-evaluate, so it turns false when the last row
                        // is removed.
                        m_Feladats.Remove(editrec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("FRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanFeladat"));
                        }
                    }
                }
            }
        }

        private void comboBoxidoszak_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads with whatever m_Ev holds at the moment the event fires.
            LoadDataToGrid(m_Ev);
        }

        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            LoadDataToGrid(m_Ev);
        }

        /// <summary>
        /// Acts on the row whose button was clicked, or on the view's current item if the sender
        /// carries no row. The flag is flipped in memory before saving with operation code 1. If the save
        /// fails, the in-memory flag stays flipped.
        /// </summary>
        private void Elvegez_Click(object sender, RoutedEventArgs e)
        {
            // A button inside a row inherits that row's record as its DataContext. If the sender
            // carries no row record, the current item is used instead, and if there is neither,
            // the click does nothing.
            FrameworkElement clicked = sender as FrameworkElement;
            EditableFeladatRecord editrec = (clicked != null ? clicked.DataContext as EditableFeladatRecord : null)
                ?? (EditableFeladatRecord)m_FeladatsView.CurrentItem;
            if (editrec != null)
            {
                if (editrec.Elvegezve)
                {
                    editrec.Elvegezve = false;
                }else
                {
                    editrec.Elvegezve = true;
                }

                string errormess = string.Empty;
                if (dbclient.FeladatMuv(editrec.Record, 1, ref errormess) == false)
                {
                    MessageBox.Show("Hiba történt a tárolás közben!" + Environment.NewLine + errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
        }

        private void FeladatListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a non-null current item is copied, so clearing the selection leaves
            // FeladatRecord on the last selected row.
            if (m_FeladatsView.CurrentItem != null)
            {
                FeladatRecord = (EditableFeladatRecord)m_FeladatsView.CurrentItem;
            }
        }

        private void UjTipus_Click(object sender, RoutedEventArgs e)
        {
            // UjFeladatTipus is set true here and false in TipusNevModosit_Click; both paths open
            // the same dialog type and share the same Closed handler.
            FeladatTipusPopup feladatPopup = new FeladatTipusPopup(dbclient, 
                new EditableFeladatTipusRecord(dbclient));
            feladatPopup.Owner = Window.GetWindow(this);
            feladatPopup.WindowTitle = "Új feladat típus";
            feladatPopup.FeladatTipusRecord.UjFeladatTipus = true;
            feladatPopup.Closed += FeladatTipusPopup_Closed;
            feladatPopup.ShowDialog();
        }

        private void FeladatTipusPopup_Closed(object sender, EventArgs e)
        {
            FeladatTipusPopup myPopUp = sender as FeladatTipusPopup;
            if (myPopUp != null)
            {
                myPopUp.Closed -= FeladatTipusPopup_Closed;
                if (myPopUp.DialogResult.HasValue && (bool)myPopUp.DialogResult)
                {
                    // On success the type list is refilled in place and assigned again to every
                    // row, so the rows see the changed types without being reloaded from the
                    // database.
                    FeladatokTolt();                    
                    foreach (EditableFeladatRecord editfr in m_Feladats)
                    {
                        editfr.Feladatok = m_Feladatok;
                    }
                }
            }
        }

        private void TipusNevModosit_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("A megnevezés módosítása hatással lesz az összes többi azonos nevű feladatra. Biztos módosítani szeretné a feladat megnevezését?", 
                "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // The item is looked up by the Feladat value of FeladatRecord, which is the record
                // last selected in the grid.
                Utemezheto editfeladat = dbclient.GetUtemezheto(FeladatRecord.Feladat);
                EditableFeladatTipusRecord feladatrec = new EditableFeladatTipusRecord(dbclient, editfeladat);
                FeladatTipusPopup feladatPopup = new FeladatTipusPopup(dbclient,feladatrec);
                feladatPopup.Owner = Window.GetWindow(this);
                feladatPopup.WindowTitle = "Feladat típus nevének módosítása";
                feladatPopup.FeladatTipusRecord.UjFeladatTipus = false;
                feladatPopup.Closed += FeladatTipusPopup_Closed;
                feladatPopup.ShowDialog();
            }
        }

        private void KuldButton_Click(object sender, RoutedEventArgs e)
        {
            // These settings are read before the dialog opens and are used for every mail in the
            // loop below.
            smtp = dbclient.SmtpKiolvasKiolvas();
            EmailKuldBeker kuldfeluletre = new EmailKuldBeker(dbclient, false);
            kuldfeluletre.WindowTitle = "Ütemezett feladatok küldése emailben";
            kuldfeluletre.Owner = Window.GetWindow(this);
            kuldfeluletre.Kivalaszthat = true;
            kuldfeluletre.MegjelenitesKell = false;
            // When SablonComboTolt(0) returns false, nothing is shown or sent. Sending also
            // happens only when the dialog closes with a true result.
            if (kuldfeluletre.SablonComboTolt(0))
            {

                if (kuldfeluletre.ShowDialog() == true)
                {
                    bool testres = kuldfeluletre.Megjelenit;
                    m_CimzettTipus = kuldfeluletre.KivalTipusSzures;
                    m_SablonKuldeshez = kuldfeluletre.SablonRecord;
                    m_Cimzettek.Clear();
                    foreach (EditableEmailCimzettRecord emlrec in kuldfeluletre.CimzettekKuldeshez)                // A kijelölet sablon címzettjei
                    {
                        m_Cimzettek.Add(emlrec);
                    }

                    // rendben is captured by the send delegate, which sets it to false on the
                    // first failed send; the success message depends on it.
                    bool rendben = true;
                    //email küldés
                    string _errormess = string.Empty;
                    Bceg bcegadat = dbclient.GetBcegAdatForList();              // email szöveg kiegészítése a céggel

                    // This text is built once and reused for all recipients. Each row flagged
                    // Kuldendo adds a new line with its name and, when the remark has text, " : "
                    // plus the remark. For example, rows A with remark x and B with no remark give
                    // NewLine+"A : x"+NewLine+"B".
                    string kuldendofeladatok = string.Empty;
                    foreach (EditableFeladatRecord editfeladat in m_Feladats)
                    {
                        if (editfeladat.Kuldendo)
                        {
                            kuldendofeladatok += Environment.NewLine + editfeladat.FeladatNev;
                            if (!String.IsNullOrWhiteSpace(editfeladat.Megjegyzes))
                            {
                                kuldendofeladatok += " : " + editfeladat.Megjegyzes;
                            }
                        }
                    }

                    // The delegate runs inside ProgressDialog.Execute. For each recipient, it
                    // reports the recipient's name as the sub-label before sending that mail.
                    var _result = ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Emailek küldése...", (bw, we) =>
                    {
                        foreach (EditableEmailCimzettRecord emllist in m_Cimzettek)
                        {
                            ProgressDialog.ProgressDialog.Report(bw, emllist.CimzettNev);
                            MailKuldo newMail = new MailKuldo(smtp, emllist.CimzettEmail);

                            // email tárgya
                            newMail.Targy = m_SablonKuldeshez.SablonTargy;
                            // email szövegének összeállítása
                            string _esszoveg = m_SablonKuldeshez.SablonSzoveg;
                            // String.Replace is ordinal and case-sensitive, and it replaces every
                            // occurrence. Because $feladat is replaced last, any "$nev" or
                            // "$cegnev" inside the task text is left as typed.
                            _esszoveg = _esszoveg.Replace("$nev", emllist.CimzettNev);
                            _esszoveg = _esszoveg.Replace("$cegnev", bcegadat.ceg_nev);
                            _esszoveg = _esszoveg.Replace("$feladat", kuldendofeladatok);
                            newMail.MailSzoveg = _esszoveg;
                            newMail.CimzettNev = emllist.CimzettNev;

                            // The first failed send shows its error and stops the loop, so later
                            // recipients get no mail. Recipients before it were already sent and
                            // logged.
                            if (!newMail.Kuld(ref _errormess))                      // Az email elküldéses
                            {
                                MessageBox.Show(emllist.CimzettNev + Environment.NewLine + "Hiba történt az email küldés közben :" +
                                       Environment.NewLine + _errormess, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                                rendben = false;
                                break;
                            }
                            else
                            {                                                                  // ha rendben elküldve, akkor be kell írni a naplóba, hogy küldtünk az illetőnek.
                                // Each successful send is logged with operation code 0. The log
                                // call's return value does not affect the loop.
                                EmailNaplo mynaplo = new EmailNaplo
                                {
                                    kruserid = prgvar.Aktuseradat.kruserid,
                                    cimzett_email = emllist.CimzettEmail,
                                    kuldes_ido = DateTime.Now,
                                    cimzett_nev = emllist.CimzettNev,
                                    level_targy = newMail.Targy
                                };
                                dbclient.EmailNaploMuv(mynaplo, 0, ref _errormess);
                            }
                        }
                    }, ProgressDialog.ProgressDialogSettings.WithSubLabel);
                    // The success message appears only when no send failed. With no recipients the
                    // loop never runs, so the message still appears.
                    if (rendben == true)
                    {
                        MessageBox.Show("Az emailek küldése sikeresen megtörtént.",
                           "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
        }

    }
}
