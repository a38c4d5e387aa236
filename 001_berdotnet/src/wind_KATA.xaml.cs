/*
 * A WPF user control that shows four linked grids: KATAVall records, then for the current one its
 * KapcsoltKATA and KATASzamla rows, and for the current KATASzamla its KATAKiegy rows. Each grid
 * is bound to the default ICollectionView of its own ObservableCollection. LoadDataToGrid refills
 * the top list and cascades into LoadDataToKapcsoltGrid and LoadDataToSzamlaGrid, which in turn
 * calls LoadDataToKiegyGrid; the selection handlers repeat the lower part of that cascade.
 * KATAVall, KATASzamla and KATAKiegy rows are added or changed through modal popups whose Closed
 * handlers update the local collections, while KapcsoltKATA rows are edited inline under the
 * Modosit and Tarolhat flags. Inbound invoice digests are downloaded page by page through
 * navonline.onlineinvoice into navlekertlist for a review popup, and a selectable list can be
 * written to PDF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Data;
using System.Net.NetworkInformation;

namespace berdotnet
{
    /// <summary>
    /// Interaction logic for wind_KATA.xaml
    /// </summary>
    public partial class wind_KATA : UserControl, INotifyPropertyChanged
    {
        #region Properties and Variables
        
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Data provider passed to the constructor; every load, delete and save here goes through
        /// it, and it is handed on to each record wrapper and popup.
        /// </summary>
        private berdataprovider dbclient = null;
        private ObservableCollection<EditableKATAVallRecord> m_KATAValls;
        /// <summary>
        /// Default view of m_KATAValls, set through KATAVallRecords. Its CurrentItem is the
        /// selected KATAVall that every child load, edit and delete reads.
        /// </summary>
        private System.ComponentModel.ICollectionView m_KATAVallsView = null;
        private ObservableCollection<EditableKapcsoltKATARecord> m_KapcsoltKATAs;
        private System.ComponentModel.ICollectionView m_KapcsoltKATAsView = null;
        private ObservableCollection<EditableKATASzamlaRecord> m_KATASzamlas;
        private System.ComponentModel.ICollectionView m_KATASzamlasView = null;
        private ObservableCollection<EditableKATAKiegyRecord> m_KATAKiegys;
        private System.ComponentModel.ICollectionView m_KATAKiegysView = null;
        /// <summary>
        /// Record shown in the inline KapcsoltKATA editor. It is either the current row of the
        /// KapcsoltKATA grid or a new blank record created for the current VallId, and it can be
        /// null after a selection change on an empty grid.
        /// </summary>
        private EditableKapcsoltKATARecord m_KapcsoltKATARecord = null;
        /// <summary>
        /// Net count of validation errors reported by Validation_Error: incremented on Added,
        /// decremented otherwise. Tarolhat is true only while it is zero.
        /// </summary>
        private int m_ErrorCount = 0;
        /// <summary>
        /// Sort and search key for the KATAVall list: 0 uses VallAdoszam, 1 uses VallNev. Any other
        /// value leaves the current sort in place and gives an empty KeresSzoveg.
        /// </summary>
        private short m_Sorrend = 1;
        private string m_Keresett = string.Empty;
        /// <summary>
        /// Filled by EgyNavInvFeldolgoz during a download and passed to OnlineSzamlaMutatPopup.
        /// NavonlineDigest clears it at the start of each download.
        /// </summary>
        private List<OnlineSzamlaAdatok> navlekertlist = new List<OnlineSzamlaAdatok>();
        /// <summary>
        /// Passed with prgvar.Aktidoszak_id to GetAllKATAVall and GetAllSzamlaforKATAVall. Changing
        /// it through CsakAzAktualis reloads every grid.
        /// </summary>
        private bool m_CsakAzAktualis = true;
        /// <summary>
        /// Static, so it is shared by every instance. Each Kod matches a case in SetOrder,
        /// KeresSzoveg and KeresTextBox_TextChanged.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_Sorrendek = new ObservableCollection<KodTablaClass>() { new KodTablaClass { Kod = 0, Nev = "Adószám" }, new KodTablaClass { Kod = 1, Nev = "Név" } };
        private short m_SzamlaSorrend = 1;
        /// <summary>
        /// Kod 0 sorts by SzamlaSzam ascending and Kod 1 by SzamlaKiallDat descending; see
        /// SzamlaSetOrder.
        /// </summary>
        private static ObservableCollection<KodTablaClass> m_SzamlaSorrendek = new ObservableCollection<KodTablaClass>() { new KodTablaClass { Kod = 0, Nev = "Számlaszám" }, new KodTablaClass { Kod = 1, Nev = "Számla kiállítás dátuma" } };
        private string m_SzamlaKeresett = string.Empty;
        /// <summary>
        /// True while the inline KapcsoltKATA editor holds an edit. UjKapcsolButton_Click and
        /// KapcsoltModositButton_Click set it, and TarolButton_Click and MegsemButton_Click clear
        /// it.
        /// </summary>
        private bool m_Modosit = false;


        /// <summary>
        /// The collections are created before their views are taken, and both exist before
        /// LoadDataToGrid runs, because the loaders use the view properties directly.
        /// </summary>
        public wind_KATA(berdataprovider DBClient)
        {
            InitializeComponent();
            // The XAML bindings resolve against this control's own properties, such as the
            // *Records views, the Van* flags and Sorrend.
            this.DataContext = this;
            dbclient = DBClient;
            m_KATAValls = new ObservableCollection<EditableKATAVallRecord>();
            m_KapcsoltKATAs = new ObservableCollection<EditableKapcsoltKATARecord>();
            m_KATASzamlas = new ObservableCollection<EditableKATASzamlaRecord>();
            m_KATAKiegys = new ObservableCollection<EditableKATAKiegyRecord>();
            // Each view is assigned through its property setter, so PropertyChanged is raised for
            // the view and for its Van* flag.
            KATASzamlaRecords = CollectionViewSource.GetDefaultView(m_KATASzamlas);
            KapcsoltKATARecords = CollectionViewSource.GetDefaultView(m_KapcsoltKATAs);
            KATAVallRecords = CollectionViewSource.GetDefaultView(m_KATAValls);
            KATAKiegyRecords = CollectionViewSource.GetDefaultView(m_KATAKiegys);
            // A null argument selects the first row of the sorted list after loading.
            LoadDataToGrid(null);
            
        }

        /// <summary>
        /// The setter raises VanKATAVall as well, because that flag is computed from the count of
        /// m_KATAValls and has no notification of its own. The loaders reassign the view after each
        /// refill so that the flag is evaluated again.
        /// </summary>
        public System.ComponentModel.ICollectionView KATAVallRecords 
        { 
            get 
            { 
                return this.m_KATAVallsView; 
            } 
            set
            {
                this.m_KATAVallsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KATAVallRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKATAVall"));
                }
            }
        }
        public System.ComponentModel.ICollectionView KapcsoltKATARecords 
        { 
            get 
            { 
                return this.m_KapcsoltKATAsView; 
            } 
            set
            {
                this.m_KapcsoltKATAsView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KapcsoltKATARecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKapcsolt"));
                }
            }
        }

        public System.ComponentModel.ICollectionView KATASzamlaRecords
        {
            get
            {
                return this.m_KATASzamlasView;
            }
            set
            {
                this.m_KATASzamlasView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KATASzamlaRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanSzamla"));
                }
            }
        }
        public System.ComponentModel.ICollectionView KATAKiegyRecords
        {
            get
            {
                return this.m_KATAKiegysView;
            }
            set
            {
                this.m_KATAKiegysView = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KATAKiegyRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanKiegy"));
                }
            }
        }
       

        /// <summary>
        /// The setter returns early when the same object is assigned, so reselecting the current
        /// row raises no notification.
        /// </summary>
        public EditableKapcsoltKATARecord KapcsoltKATARecord
        {
            get
            {
                return m_KapcsoltKATARecord;
            }

            set
            {
                if (m_KapcsoltKATARecord == value) return;
                m_KapcsoltKATARecord = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("KapcsoltKATARecord"));
                }
            }
        }

        /// <summary>
        /// Computed from m_ErrorCount. Validation_Error raises its PropertyChanged after each
        /// change to the count.
        /// </summary>
        public bool Tarolhat
        {
            get { return (this.m_ErrorCount == 0); }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public bool Modosit
        {
            get
            {
                return m_Modosit;
            }

            set
            {
                m_Modosit = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Modosit"));
                }

            }
        }

        /// <summary>
        /// Derived from the collection count. Code that adds to or removes from m_KATAValls raises
        /// VanKATAVall by hand so that bindings see the new value.
        /// </summary>
        public bool VanKATAVall
        {
            get
            {
                if (m_KATAValls == null) return (false);
                return m_KATAValls.Count > 0;
            }
        }

        public bool VanKapcsolt
        {
            get
            {
                if (m_KapcsoltKATAs == null) return (false);
                return m_KapcsoltKATAs.Count > 0;
            }
        }

        public bool VanSzamla
        {
            get
            {
                if (m_KATASzamlas == null) return (false);
                return m_KATASzamlas.Count > 0;
            }
        }

        public bool VanKiegy
        {
            get
            {
                if (m_KATAKiegys == null) return (false);
                return m_KATAKiegys.Count > 0;
            }
        }


        /// <summary>
        /// Reloads the whole KATAVall list and restores the selection by VallId, because the
        /// reloaded rows are new wrapper objects. Example: if aktrec.VallId is 42 and the new list
        /// still has VallId 42, that row becomes current; if not, or if aktrec is null, the first
        /// row in sorted order does. The child grids are then reloaded for the current row.
        /// </summary>
        private void LoadDataToGrid(EditableKATAVallRecord aktrec)
        {
            
            // Cleared in place rather than replaced, so the existing default view and the grid
            // binding keep pointing at the same collection.
            this.m_KATAValls.Clear();

            List<KATAVall> ujlist = dbclient.GetAllKATAVall(prgvar.Aktidoszak_id, m_CsakAzAktualis);
            

            foreach (KATAVall Record in ujlist)
            {
                EditableKATAVallRecord rec = new EditableKATAVallRecord(dbclient, Record, true);
                this.m_KATAValls.Add(rec);
            }

            // For the same collection, CollectionViewSource.GetDefaultView hands back the same
            // view, so this assignment mainly serves to raise the view and VanKATAVall
            // notifications.
            KATAVallRecords = CollectionViewSource.GetDefaultView(this.m_KATAValls);
            KATAVallRecords.Refresh();
            // The sort is applied before MoveCurrentToFirst, so "first" means first in the
            // displayed order (VallAdoszam or VallNev).
            SetOrder();
            if (aktrec == null) KATAVallRecords.MoveCurrentToFirst();
            else
            {
                bool lattkat = false;
                // The view is enumerated in sorted order, and the comparison uses VallId rather
                // than object identity.
                foreach (EditableKATAVallRecord rec in KATAVallRecords)
                {
                    if (rec.VallId == aktrec.VallId)
                    {
                        KATAVallRecords.MoveCurrentTo(rec);
                        lattkat = true;
                        break;
                    }
                }
                if (!lattkat) KATAVallRecords.MoveCurrentToFirst();
            }
            // CurrentItem is null only when the list is empty. In that case the child grids are
            // reloaded with id 0 instead of keeping rows of the previous KATAVall.
            EditableKATAVallRecord vr = (EditableKATAVallRecord)KATAVallRecords.CurrentItem;
            if (vr != null)
            {
                LoadDataToKapcsoltGrid(vr.VallId);
                LoadDataToSzamlaGrid(vr.VallId);
            }
            else
            {
                LoadDataToKapcsoltGrid(0);
                LoadDataToSzamlaGrid(0);
            }
        }

        /// <summary>
        /// Refills the KapcsoltKATA rows of one KATAVall and points the inline editor at the first
        /// row. When there are no rows, the editor gets a new blank record carrying vallid, so the
        /// editor always has an object after this call.
        /// </summary>
        private void LoadDataToKapcsoltGrid(int vallid)
        {
            this.m_KapcsoltKATAs.Clear();

            List<KapcsoltKATA> ujlist = dbclient.GetAllKapcsoltKATA(vallid);

            foreach (KapcsoltKATA Record in ujlist)
            {
                EditableKapcsoltKATARecord rec = new EditableKapcsoltKATARecord(dbclient, Record);
                this.m_KapcsoltKATAs.Add(rec);
            }

            KapcsoltKATARecords = CollectionViewSource.GetDefaultView(this.m_KapcsoltKATAs);
            KapcsoltKATARecords.Refresh();
            KapcsoltKATARecords.MoveCurrentToFirst();
            if ((EditableKapcsoltKATARecord)KapcsoltKATARecords.CurrentItem != null)
            {
                KapcsoltKATARecord = (EditableKapcsoltKATARecord)KapcsoltKATARecords.CurrentItem;
            }
            else
            {
                KapcsoltKATARecord = new EditableKapcsoltKATARecord(dbclient, vallid);
            }
        }

        /// <summary>
        /// Refills the KATASzamla rows of one KATAVall and computes each row's
        /// KiegyenlitetlenBrutto from the KATAKiegy rows of the same KATAVall. Both lists are
        /// fetched once, then matched in memory by szamla_id. The first row in the SzamlaSetOrder
        /// order becomes current, and its KATAKiegy rows are loaded.
        /// </summary>
        private void LoadDataToSzamlaGrid(int vallid)
        {
            this.m_KATASzamlas.Clear();

            List<KATASzamla> uli = dbclient.GetAllSzamlaforKATAVall(vallid, prgvar.Aktidoszak_id, CsakAzAktualis);
            // Fetched once for the whole KATAVall and filtered per row below, so no query is made
            // per KATASzamla.
            List<KATAKiegy> ujlist = dbclient.GetAllKiegyforKATAVall(vallid);
            foreach (KATASzamla Record in uli)
            {
                EditableKATASzamlaRecord rec = new EditableKATASzamlaRecord(dbclient, Record);
                // Example: szamla_brutto 100000 with two matching kiegy_brutto values of 30000 and
                // 20000 gives 100000 - 50000 = 50000. A row with no matching KATAKiegy sums to 0
                // and keeps its full gross amount.
                decimal kiegysum = ujlist.Where(ki => ki.szamla_id == Record.szamla_id).Select(ki => ki.kiegy_brutto).Sum();
                rec.KiegyenlitetlenBrutto = Record.szamla_brutto - kiegysum;
                this.m_KATASzamlas.Add(rec);

            }
            KATASzamlaRecords = CollectionViewSource.GetDefaultView(this.m_KATASzamlas);
            // The sort is set before MoveCurrentToFirst, so the row whose KATAKiegy rows are
            // loaded is the first row as displayed.
            SzamlaSetOrder();
            KATASzamlaRecords.Refresh();
            KATASzamlaRecords.MoveCurrentToFirst();
            EditableKATASzamlaRecord sr = (EditableKATASzamlaRecord)KATASzamlaRecords.CurrentItem;
            if (sr != null)
            {
                LoadDataToKiegyGrid(sr.VallId, sr.SzamlaId);
            }
            else
            {
                // With no current KATASzamla, the KATAKiegy grid is reloaded for id 0, so rows of
                // the previous KATASzamla are not left on screen.
                LoadDataToKiegyGrid(0,0);
            }
        }

        /// <summary>
        /// Refills the KATAKiegy grid from GetAllKiegyForKATASzamla; only szamlaid is used for the
        /// query. The first row becomes current.
        /// </summary>
        private void LoadDataToKiegyGrid(int vallid, int szamlaid)
        {
            this.m_KATAKiegys.Clear();

            List<KATAKiegy> ujlist = dbclient.GetAllKiegyForKATASzamla(szamlaid);

            foreach (KATAKiegy Record in ujlist)
            {
                EditableKATAKiegyRecord rec = new EditableKATAKiegyRecord(dbclient, Record);
                this.m_KATAKiegys.Add(rec);
            }

            KATAKiegyRecords = CollectionViewSource.GetDefaultView(this.m_KATAKiegys);
            KATAKiegyRecords.Refresh();
            KATAKiegyRecords.MoveCurrentToFirst();
            
        }


        /// <summary>
        /// Opens the add dialog with an empty record. UjVall is set to true so that
        /// KATAVallPopup_Closed appends a new row instead of only refreshing. The Closed handler is
        /// attached before the modal ShowDialog call.
        /// </summary>
        private void UjButton_Click(object sender, RoutedEventArgs e)
        {
            KATAVallPopup dvp = new KATAVallPopup(dbclient, new EditableKATAVallRecord(dbclient));
            dvp.Owner = Window.GetWindow(this);
            dvp.WindowTitle = "Új kisadózó vállalkozás";
            dvp.KATAVallRecord.UjVall = true;
            dvp.Closed += KATAVallPopup_Closed;
            dvp.ShowDialog();
        }

        /// <summary>
        /// Handles the KATAVall popup for both add and modify. It detaches itself first, so a
        /// reused popup does not call it twice, and acts only when DialogResult is true. A new
        /// record is wrapped anew from the popup's Record and added. For a modify, the popup was
        /// given the current row object, so only a Refresh is done to re-apply the sort.
        /// </summary>
        private void KATAVallPopup_Closed(object sender, EventArgs e)
        {
            KATAVallPopup dvp = sender as KATAVallPopup;
            if (dvp != null)
            {
                dvp.Closed -= KATAVallPopup_Closed;
                if (dvp.DialogResult.HasValue && dvp.DialogResult.Value)
                {
                    if (dvp.KATAVallRecord.UjVall)
                    {
                        EditableKATAVallRecord uj = new EditableKATAVallRecord(dbclient, dvp.KATAVallRecord.Record, true);
                        // Adding to the collection of a sorted view places the row in sorted
                        // position. MoveCurrentTo then makes it the current row.
                        this.m_KATAValls.Add(uj);
                        KATAVallRecords.MoveCurrentTo(uj);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KATAVallRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanKATAVall"));
                        }
                    }
                    else
                    {
                        // Refresh re-sorts the view in case the edited sort field (VallAdoszam or
                        // VallNev) changed.
                        KATAVallRecords.Refresh();

                    }

                }
            }

        }


        /// <summary>
        /// Passes the current row object itself to the popup, with UjVall false, so the Closed
        /// handler takes the refresh path.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.m_KATAVallsView.CurrentItem != null)
            {
                KATAVallPopup dvp = new KATAVallPopup(dbclient, (EditableKATAVallRecord)this.m_KATAVallsView.CurrentItem);
                dvp.Owner = Window.GetWindow(this);
                dvp.WindowTitle = "Kisadózó vállalkozás módosítása";
                dvp.KATAVallRecord.UjVall = false;
                dvp.Closed += KATAVallPopup_Closed;
                dvp.ShowDialog();

            }
        }

        /// <summary>
        /// Deletes the current KATAVall. It first refuses when VanSzamlaKATAVallhoz reports
        /// KATASzamla rows for it, then asks for confirmation. The KapcsoltKATA rows are deleted
        /// through DeleteKATAKapcsolt first, and KATAVallMuv runs with operation code 2 (the code
        /// every delete in this control passes) only after that succeeds. Either failure shows err
        /// and leaves the list untouched.
        /// </summary>
        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableKATAVallRecord rec = (EditableKATAVallRecord)this.m_KATAVallsView.CurrentItem;

            if (rec != null)
            {
                if (dbclient.VanSzamlaKATAVallhoz(rec.VallId))
                {
                    MessageBox.Show("A kisadózó válakozás nem törölhető, van számla rögzítve hozzá!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    string err = string.Empty;
                    if (!dbclient.DeleteKATAKapcsolt(rec.VallId, ref err))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);

                    }
                    else
                    {
                        if (!dbclient.KATAVallMuv(rec.Record, 2, ref err))
                        {
                            MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);

                        }
                        else
                        {
                            // Removed locally instead of reloading, and the flags are raised by
                            // hand because VanKATAVall does not notify by itself.
                            this.m_KATAValls.Remove(rec);
                            if (PropertyChanged != null)
                            {
                                PropertyChanged(this, new PropertyChangedEventArgs("KATAVallRecords"));
                                PropertyChanged(this, new PropertyChangedEventArgs("VanKATAVall"));
                            }

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Reloads everything from the provider while keeping the current KATAVall selected by
        /// VallId when it still exists.
        /// </summary>
        private void FrissitButton_Click(object sender, RoutedEventArgs e)
        {
            EditableKATAVallRecord rec = (EditableKATAVallRecord)this.m_KATAVallsView.CurrentItem;
            LoadDataToGrid(rec);
        }

        /// <summary>
        /// Reloads both child grids for the newly current KATAVall. When the view has no current
        /// item, the children are left as they are.
        /// </summary>
        private void KATAVallDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EditableKATAVallRecord rec = (EditableKATAVallRecord)this.m_KATAVallsView.CurrentItem;
            if (rec != null)
            {
                LoadDataToKapcsoltGrid(rec.VallId);
                LoadDataToSzamlaGrid(rec.VallId);
            }
        }

        /// <summary>
        /// Starts an inline add: a blank KapcsoltKATA for the current VallId is put into the
        /// editor, flagged as new and in edit mode. BeginEdit is called so that MegsemButton_Click
        /// can cancel the edit. The new row is not added to the grid; it appears only after
        /// TarolButton_Click saves it and reloads.
        /// </summary>
        private void UjKapcsolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableKATAVallRecord rec = (EditableKATAVallRecord)this.m_KATAVallsView.CurrentItem;
            if (rec != null)
            {
                KapcsoltKATARecord = new EditableKapcsoltKATARecord(dbclient, rec.VallId);
                KapcsoltKATARecord.UjKapcsoltKATA = true;
                KapcsoltKATARecord.InEditMode = true;
                Modosit = true;
                KapcsoltKATARecord.BeginEdit();
            }
        }

        /// <summary>
        /// Starts an inline edit of the current KapcsoltKATA row itself. UjKapcsoltKATA is false,
        /// so TarolButton_Click saves with MuvType.Modositas.
        /// </summary>
        private void KapcsoltModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.KapcsoltKATARecords.CurrentItem != null)
            {
                KapcsoltKATARecord = (EditableKapcsoltKATARecord)this.KapcsoltKATARecords.CurrentItem;
                KapcsoltKATARecord.UjKapcsoltKATA = false;
                KapcsoltKATARecord.InEditMode = true;
                Modosit = true;
                KapcsoltKATARecord.BeginEdit();
            }
        }

        /// <summary>
        /// Deletes the current KapcsoltKATA row with operation code 2 after confirmation. On
        /// success the grid is reloaded from the provider for the current KATAVall instead of
        /// removing the row locally, which also resets the editor record.
        /// </summary>
        private void KapcsoltTorolButton_Click(object sender, RoutedEventArgs e)
        {
            string err = string.Empty;
            if (this.KapcsoltKATARecords.CurrentItem != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    EditableKapcsoltKATARecord rec = (EditableKapcsoltKATARecord)this.m_KapcsoltKATAsView.CurrentItem;
                    if (!dbclient.KapcsoltKATAMuv(rec.Record, 2, ref err))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);

                    }
                    else
                    {
                        EditableKATAVallRecord vr = (EditableKATAVallRecord)this.m_KATAVallsView.CurrentItem;
                        if (vr != null)
                        {
                            LoadDataToKapcsoltGrid(vr.VallId);
                        }

                    }
                }
            }

        }

        /// <summary>
        /// The editor follows the grid's current item. When the grid has none, KapcsoltKATARecord
        /// becomes null.
        /// </summary>
        private void KapcsoltDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            KapcsoltKATARecord = (EditableKapcsoltKATARecord)this.KapcsoltKATARecords.CurrentItem;
        }

        /// <summary>
        /// Saves the inline editor's record: new records use MuvType.Rogzites, others
        /// MuvType.Modositas. On success the edit is closed with EndEdit and the grid is reloaded
        /// so the saved row shows as stored. On failure the record stays in edit mode. Modosit is
        /// cleared in both cases.
        /// </summary>
        private void TarolButton_Click(object sender, RoutedEventArgs e)
        {
            string err = string.Empty;
            if (dbclient.KapcsoltKATAMuv(this.m_KapcsoltKATARecord.Record,
                this.m_KapcsoltKATARecord.UjKapcsoltKATA ? (short)MuvType.Rogzites : (short)MuvType.Modositas, ref err))
            {
                MessageBox.Show("A tárolás sikeresen megtörtént.","Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                this.m_KapcsoltKATARecord.InEditMode = false;
                this.m_KapcsoltKATARecord.EndEdit();
                EditableKATAVallRecord vr = (EditableKATAVallRecord)this.m_KATAVallsView.CurrentItem;
                if (vr != null)
                {
                    LoadDataToKapcsoltGrid(vr.VallId);
                }

            }
            else
            {
                MessageBox.Show("Hiba történt az adatok tárolása közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);

            }
            Modosit = false;
        }
       

        /// <summary>
        /// Leaves edit mode and calls CancelEdit to discard the edit begun by BeginEdit in
        /// UjKapcsolButton_Click or KapcsoltModositButton_Click.
        /// </summary>
        private void MegsemButton_Click(object sender, RoutedEventArgs e)
        {
            this.m_KapcsoltKATARecord.InEditMode = false;
            this.m_KapcsoltKATARecord.CancelEdit();
            Modosit = false;
        }


        /// <summary>
        /// Tracks validation errors that bindings report. Example: two invalid fields bring the
        /// count to 2 and Tarolhat to false; clearing one gives 1 and still false; clearing both
        /// gives 0 and true.
        /// </summary>
        private void Validation_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                this.m_ErrorCount++;
            else
                this.m_ErrorCount--;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Tarolhat"));
        }


        /// <summary>
        /// Also raises KeresSzoveg, since the search hint depends on this value. The setter does
        /// not re-sort; sorrendCombo_SelectionChanged calls SetOrder for that.
        /// </summary>
        public short Sorrend
        {
            get { return m_Sorrend; }
            set { m_Sorrend = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Sorrend"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("KeresSzoveg"));
                }
            }
        }

        /// <summary>
        /// A real change reloads all grids through LoadDataToGrid while keeping the current
        /// KATAVall by VallId. The equality check prevents a reload when the same value is set
        /// again.
        /// </summary>
        public bool CsakAzAktualis
        {
            get { return m_CsakAzAktualis; }
            set
            {
                if (m_CsakAzAktualis == value) return;
                m_CsakAzAktualis = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("CsakAzAktualis"));
                }
                EditableKATAVallRecord rec = (EditableKATAVallRecord)this.m_KATAVallsView.CurrentItem;
                LoadDataToGrid(rec);
            }
        }

        public ObservableCollection<KodTablaClass> Sorrendek
        {
            get { return m_Sorrendek; }
        }

        public string Keresett
        {
            get { return m_Keresett; }
            set
            {
                m_Keresett = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("Keresett"));
                }
            }
        }
        /// <summary>
        /// Hint text for the search box, chosen by m_Sorrend: 0 and 1 have their own text and any
        /// other value gives an empty string.
        /// </summary>
        public string KeresSzoveg
        {
            get
            {
                switch (m_Sorrend)
                {
                    case 0:
                        return("Keresés az adószámra");
                    case 1:
                        return("Keresés a vállakozás nevére");                        
                }
                return ("");
            }
        }
        /// <summary>
        /// Jumps to the first row, in displayed order, whose search field starts with the typed
        /// text, ignoring case through ToUpper on both sides. Example: "ab" matches VallNev "Abc".
        /// If the text is longer than the field, the whole field is compared with the longer text,
        /// so it cannot match. Empty text leaves the selection unchanged.
        /// </summary>
        private void KeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string ujkeres = (sender as TextBox).Text;
            if (ujkeres != "")
            {
                switch (m_Sorrend)
                {
                    case 0:
                        foreach (EditableKATAVallRecord rec in this.KATAVallRecords)
                        {
                            if (rec.VallAdoszam.Substring(0, Math.Min(ujkeres.Length, rec.VallAdoszam.Length)).ToUpper() == ujkeres.ToUpper())
                            {
                                this.KATAVallRecords.MoveCurrentTo(rec);
                                // ScrollIntoView is given the grid's SelectedItem rather than rec.
                                this.KATAVallDataGrid.ScrollIntoView(this.KATAVallDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableKATAVallRecord rec in this.KATAVallRecords)
                        {
                            if (rec.VallNev.Substring(0, Math.Min(ujkeres.Length, rec.VallNev.Length)).ToUpper() == ujkeres.ToUpper())
                            {
                                this.KATAVallRecords.MoveCurrentTo(rec);
                                this.KATAVallDataGrid.ScrollIntoView(this.KATAVallDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;


                }
            }
        }

        private void sorrendCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetOrder();
        }

        /// <summary>
        /// Replaces any previous sort with one ascending key chosen by m_Sorrend. Values other than
        /// 0 and 1 leave the existing sort descriptions in place.
        /// </summary>
        private void SetOrder()
        {
            switch (m_Sorrend)
            {
                case 0:
                    this.KATAVallRecords.SortDescriptions.Clear();
                    this.KATAVallRecords.SortDescriptions.Add(new SortDescription("VallAdoszam", ListSortDirection.Ascending));
                    break;
                case 1:
                    this.KATAVallRecords.SortDescriptions.Clear();
                    this.KATAVallRecords.SortDescriptions.Add(new SortDescription("VallNev", ListSortDirection.Ascending));
                    break;

            }

        }

        /// <summary>
        /// Opens the add dialog for a KATASzamla of the current KATAVall, with UjKATASzamla set. It
        /// does nothing when no KATAVall is current.
        /// </summary>
        private void UjSzamlaButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.m_KATAVallsView.CurrentItem != null)
            {
                EditableKATAVallRecord vr = (EditableKATAVallRecord)this.m_KATAVallsView.CurrentItem;
                KATASzamlaPopup dvp = new KATASzamlaPopup(dbclient, new EditableKATASzamlaRecord(dbclient, vr.VallId));
                dvp.Owner = Window.GetWindow(this);
                dvp.WindowTitle = "Új számla";
                dvp.KATASzamlaRecord.UjKATASzamla = true;
                dvp.Closed += KATASzamlaPopup_Closed;
                dvp.ShowDialog();
            }
        }

        /// <summary>
        /// Handles the KATASzamla popup for both add and modify, acting only when DialogResult is
        /// true. A new row is wrapped anew and added; a modified one only triggers a Refresh. In
        /// both cases KiegyenlitetlenBrutto of the current row is then recomputed from the
        /// KATAKiegy rows currently held in m_KATAKiegys.
        /// </summary>
        private void KATASzamlaPopup_Closed(object sender, EventArgs e)
        {
            KATASzamlaPopup dvp = sender as KATASzamlaPopup;
            if (dvp != null)
            {
                dvp.Closed -= KATASzamlaPopup_Closed;
                if (dvp.DialogResult.HasValue && dvp.DialogResult.Value)
                {
                    if (dvp.KATASzamlaRecord.UjKATASzamla)
                    {
                        EditableKATASzamlaRecord uj = new EditableKATASzamlaRecord(dbclient, dvp.KATASzamlaRecord.Record);
                        this.m_KATASzamlas.Add(uj);
                        KATASzamlaRecords.MoveCurrentTo(uj);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KATASzamlaRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanSzamla"));
                        }
                    }
                    else
                    {
                        KATASzamlaRecords.Refresh();

                    }
                    // Example: SzamlaBrutto 80000 with loaded KiegyBrutto values of 30000 and
                    // 10000 gives 80000 - 40000 = 40000. An empty m_KATAKiegys sums to 0.
                    decimal kiegysum = m_KATAKiegys.Select(ki => ki.KiegyBrutto).Sum();
                    ((EditableKATASzamlaRecord)m_KATASzamlasView.CurrentItem).KiegyenlitetlenBrutto =
                        ((EditableKATASzamlaRecord)m_KATASzamlasView.CurrentItem).SzamlaBrutto - kiegysum;

                }
            }

        }


        /// <summary>
        /// Passes the current KATASzamla row object to the popup, with UjKATASzamla false.
        /// </summary>
        private void SzamlaModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.m_KATASzamlasView.CurrentItem != null)
            {
                KATASzamlaPopup dvp = new KATASzamlaPopup(dbclient, (EditableKATASzamlaRecord)this.m_KATASzamlasView.CurrentItem);
                dvp.Owner = Window.GetWindow(this);
                dvp.WindowTitle = "Számla módosítása";
                dvp.KATASzamlaRecord.UjKATASzamla = false;
                dvp.Closed += KATASzamlaPopup_Closed;
                dvp.ShowDialog();

            }

        }

        /// <summary>
        /// Refuses to delete a KATASzamla when VanKiegyKATASzamlahoz reports KATAKiegy rows for it.
        /// Otherwise it confirms, deletes with operation code 2, and removes the row locally on
        /// success.
        /// </summary>
        private void SzamlaTorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableKATASzamlaRecord rec = (EditableKATASzamlaRecord)this.m_KATASzamlasView.CurrentItem;

            if (rec != null)
            {
                if (dbclient.VanKiegyKATASzamlahoz(rec.SzamlaId))
                {
                    MessageBox.Show("A számla nem törölhető, van kiegyenlítés rögzítve hozzá!", "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    string err = string.Empty;
                    if (!dbclient.KATASzamlaMuv(rec.Record, 2, ref err))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);

                    }
                    else
                    {
                        this.m_KATASzamlas.Remove(rec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KATASzamlaRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanSzamla"));
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Keeps the KATAKiegy grid in step with the current KATASzamla. With no current row, it
        /// reloads for id 0.
        /// </summary>
        private void KATASzamlaDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EditableKATASzamlaRecord sr = (EditableKATASzamlaRecord)this.KATASzamlaRecords.CurrentItem;
            if (sr != null)
            {
                LoadDataToKiegyGrid(sr.VallId, sr.SzamlaId);
            }
            else
            {
                LoadDataToKiegyGrid(0,0);
            }
        }

        /// <summary>
        /// Opens the add dialog for a KATAKiegy of the current KATASzamla. It copies the KATASzamla
        /// totals into the record and suggests the remaining amounts as its values. Example:
        /// SzamlaBrutto 127000 with KataSzamlaEddigKiegyBrutto returning 27000 prefills KiegyBrutto
        /// with 100000; the net amount is computed the same way.
        /// </summary>
        private void UjKiegyButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.m_KATASzamlasView.CurrentItem != null)
            {
                EditableKATASzamlaRecord sr = (EditableKATASzamlaRecord)this.m_KATASzamlasView.CurrentItem;
                KATAKiegyPopup dvp = new KATAKiegyPopup(dbclient, new EditableKATAKiegyRecord(dbclient, sr.VallId, sr.SzamlaId));
                dvp.Owner = Window.GetWindow(this);
                dvp.WindowTitle = "Új kiegyenlítés";
                dvp.KATAKiegyRecord.UjKATAKiegy = true;
                dvp.KATAKiegyRecord.SzamlaBrutto = sr.SzamlaBrutto;
                dvp.KATAKiegyRecord.SzamlaNetto = sr.SzamlaNetto;
                dvp.KATAKiegyRecord.KiegyBrutto = sr.SzamlaBrutto - dbclient.KataSzamlaEddigKiegyBrutto(sr.SzamlaId, 0);
                dvp.KATAKiegyRecord.KiegyNetto = sr.SzamlaNetto - dbclient.KataSzamlaEddigKiegyNetto(sr.SzamlaId, 0);
                dvp.Closed += KATAKiegyPopup_Closed;
                dvp.ShowDialog();

            }
        }

        /// <summary>
        /// Handles the KATAKiegy popup, acting only when DialogResult is true. For a new row it
        /// adds the row, recomputes KiegyenlitetlenBrutto of the current KATASzamla from every
        /// loaded KATAKiegy, and raises notifications for both grids. For a modified row only the
        /// view is refreshed.
        /// </summary>
        private void KATAKiegyPopup_Closed(object sender, EventArgs e)
        {
            KATAKiegyPopup dvp = sender as KATAKiegyPopup;
            if (dvp != null)
            {
                dvp.Closed -= KATAKiegyPopup_Closed;
                if (dvp.DialogResult.HasValue && dvp.DialogResult.Value)
                {
                    if (dvp.KATAKiegyRecord.UjKATAKiegy)
                    {
                        EditableKATAKiegyRecord uj = new EditableKATAKiegyRecord(dbclient, dvp.KATAKiegyRecord.Record);
                        this.m_KATAKiegys.Add(uj);
                        KATAKiegyRecords.MoveCurrentTo(uj);
                        // Example: SzamlaBrutto 50000 with loaded KiegyBrutto values of 20000 and
                        // 30000 leaves 0.
                        decimal kiegysum = m_KATAKiegys.Select(ki => ki.KiegyBrutto).Sum();
                        ((EditableKATASzamlaRecord)m_KATASzamlasView.CurrentItem).KiegyenlitetlenBrutto =
                            ((EditableKATASzamlaRecord)m_KATASzamlasView.CurrentItem).SzamlaBrutto - kiegysum;
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KATAKiegyRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanKiegy"));
                            PropertyChanged(this, new PropertyChangedEventArgs("KATASzamlaRecords"));
                        }
                    }
                    else
                    {
                        KATAKiegyRecords.Refresh();

                    }
                }
            }

        }

        /// <summary>
        /// Needs both a current KATASzamla and a current KATAKiegy. The KATASzamla totals are
        /// copied into the record being edited, but its amounts are not prefilled as they are for
        /// an add.
        /// </summary>
        private void KiegyModositButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.m_KATASzamlasView.CurrentItem != null)
            {
                EditableKATASzamlaRecord sr = (EditableKATASzamlaRecord)this.m_KATASzamlasView.CurrentItem;
                if (this.m_KATAKiegysView.CurrentItem != null)
                {
                    KATAKiegyPopup dvp = new KATAKiegyPopup(dbclient, (EditableKATAKiegyRecord)this.m_KATAKiegysView.CurrentItem);
                    dvp.Owner = Window.GetWindow(this);
                    dvp.WindowTitle = "Kiegyenlítés módosítása";
                    dvp.KATAKiegyRecord.UjKATAKiegy = false;
                    dvp.KATAKiegyRecord.SzamlaBrutto = sr.SzamlaBrutto;
                    dvp.KATAKiegyRecord.SzamlaNetto = sr.SzamlaNetto;
                    dvp.Closed += KATAKiegyPopup_Closed;
                    dvp.ShowDialog();
                }
            }

        }

        /// <summary>
        /// Deletes the current KATAKiegy with operation code 2 after confirmation. It then
        /// recomputes what is left on the current KATASzamla. Example: SzamlaBrutto 100000 with
        /// KATAKiegy rows of 60000 and 40000; deleting the 40000 row gives 100000 - 60000 = 40000.
        /// </summary>
        private void KiegyTorolButton_Click(object sender, RoutedEventArgs e)
        {
            EditableKATAKiegyRecord rec = (EditableKATAKiegyRecord)this.m_KATAKiegysView.CurrentItem;

            if (rec != null)
            {
                if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    string err = string.Empty;
                    if (!dbclient.KATAKiegyMuv(rec.Record, 2, ref err))
                    {
                        MessageBox.Show("Hiba történt törlés közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);

                    }
                    else
                    {
                        this.m_KATAKiegys.Remove(rec);
                        decimal kiegysum = m_KATAKiegys.Select(ki => ki.KiegyBrutto).Sum();
                        ((EditableKATASzamlaRecord)m_KATASzamlasView.CurrentItem).KiegyenlitetlenBrutto =
                            ((EditableKATASzamlaRecord)m_KATASzamlasView.CurrentItem).SzamlaBrutto - kiegysum;
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("KATAKiegyRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanKiegy"));
                            PropertyChanged(this, new PropertyChangedEventArgs("KATASzamlaRecords"));                            
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Also raises SzamlaKeresSzoveg, which depends on this value. Re-sorting happens in
        /// SzamlaSorrendCombo_SelectionChanged.
        /// </summary>
        public short SzamlaSorrend
        {
            get { return m_SzamlaSorrend; }
            set
            {
                m_SzamlaSorrend = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SzamlaSorrend"));
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SzamlaKeresSzoveg"));
                }
            }
        }

        public ObservableCollection<KodTablaClass> SzamlaSorrendek
        {
            get { return m_SzamlaSorrendek; }
        }
        public string SzamlaKeresett
        {
            get { return m_SzamlaKeresett; }
            set
            {
                m_SzamlaKeresett = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SzamlaKeresett"));
                }
            }
        }
        /// <summary>
        /// Hint text for the KATASzamla search box: 0 and 1 have their own text and any other value
        /// gives an empty string.
        /// </summary>
        public string SzamlaKeresSzoveg
        {
            get
            {
                switch (m_SzamlaSorrend)
                {
                    case 0:
                        return ("Keresés a számlaszámra");
                    case 1:
                        return ("Keresés a kiállítás dátumra");
                }
                return ("");
            }
        }

        /// <summary>
        /// Jumps to the first displayed KATASzamla that matches the typed prefix. Case 0 compares
        /// SzamlaSzam case-insensitively, like the KATAVall search. Case 1 compares the start of
        /// SzamlaKiallDat.ToString(), whose format follows the current culture, with the typed
        /// text, looking at no more than 11 characters.
        /// </summary>
        private void SzamlaKeresTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string ujkeres = (sender as TextBox).Text;
            if (ujkeres != "")
            {
                switch (m_SzamlaSorrend)
                {
                    case 0:
                        foreach (EditableKATASzamlaRecord rec in this.KATASzamlaRecords)
                        {
                            if (rec.SzamlaSzam.Substring(0, Math.Min(ujkeres.Length, rec.SzamlaSzam.Length)).ToUpper() == ujkeres.ToUpper())
                            {
                                this.KATASzamlaRecords.MoveCurrentTo(rec);
                                this.KATASzamlaDataGrid.ScrollIntoView(this.KATASzamlaDataGrid.SelectedItem);
                                break;
                            }
                        }
                        break;
                    case 1:
                        foreach (EditableKATASzamlaRecord rec in this.KATASzamlaRecords)
                        {
                            // Only the typed text is uppercased here; the formatted date is
                            // compared as it is.
                            if (rec.SzamlaKiallDat.ToString().Substring(0, Math.Min(ujkeres.Length, 11)) == ujkeres.ToUpper())
                            {
                                this.KATASzamlaRecords.MoveCurrentTo(rec);
                                this.KATASzamlaDataGrid.ScrollIntoView(this.KATASzamlaDataGrid.SelectedItem);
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
        /// Replaces the sort with a single key: SzamlaSzam ascending for 0, SzamlaKiallDat
        /// descending for 1, which puts the latest SzamlaKiallDat first.
        /// </summary>
        private void SzamlaSetOrder()
        {
            switch (m_SzamlaSorrend)
            {
                case 0:
                    this.KATASzamlaRecords.SortDescriptions.Clear();
                    this.KATASzamlaRecords.SortDescriptions.Add(new SortDescription("SzamlaSzam", ListSortDirection.Ascending));
                    break;
                case 1:
                    this.KATASzamlaRecords.SortDescriptions.Clear();
                    this.KATASzamlaRecords.SortDescriptions.Add(new SortDescription("SzamlaKiallDat", ListSortDirection.Descending));
                    break;

            }
        }

        /// <summary>
        /// Opens the KATAFizetendoReszletezPopup detail dialog for the current KATAVall, passing
        /// its VallId and VallNev. It does nothing when no KATAVall is current.
        /// </summary>
        private void FizetendoButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.m_KATAVallsView.CurrentItem != null)
            {
                EditableKATAVallRecord vr = (EditableKATAVallRecord)this.m_KATAVallsView.CurrentItem;
                KATAFizetendoReszletezPopup fpopup = new KATAFizetendoReszletezPopup(dbclient,  vr.VallId);
                fpopup.Owner = Window.GetWindow(this);
                fpopup.WindowTitle = "Kisadózó vállalkozás fizetendő adók";
                fpopup.Cegnev = vr.VallNev;
                fpopup.ShowDialog();
            }
        }

        /// <summary>
        /// The popup collects Kezddat and Vegdat; the download itself runs in
        /// OnlineSzamlaPopup_Closed.
        /// </summary>
        private void LetoltButton_Click(object sender, RoutedEventArgs e)
        {
            OnlineSzamlaPopup dvp = new OnlineSzamlaPopup();
            dvp.Owner = Window.GetWindow(this);
            dvp.WindowTitle = "Nav online számlák letöltése";
            dvp.Closed += OnlineSzamlaPopup_Closed;
            dvp.ShowDialog();
        }

        /// <summary>
        /// After the range dialog closes with OK, runs NavonlineDigest for that range. If it
        /// succeeds with an empty navlekertlist, it reports that nothing was found; otherwise it
        /// shows the collected invoices in OnlineSzamlaMutatPopup. A failed download shows the
        /// collected error text.
        /// </summary>
        private void OnlineSzamlaPopup_Closed(object sender, EventArgs e)
        {
            OnlineSzamlaPopup dvp = sender as OnlineSzamlaPopup;
            if (dvp != null)
            {
                dvp.Closed -= OnlineSzamlaPopup_Closed;
                if (dvp.DialogResult.HasValue && dvp.DialogResult.Value)
                {
                    string err = string.Empty;
                    if (NavonlineDigest(dvp.Kezddat, dvp.Vegdat, ref err))
                    {
                        if (navlekertlist.Count == 0)
                        {
                            MessageBox.Show("Nincs a feltételeknek megfelelő letölthető számla", "Információ", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            OnlineSzamlaMutatPopup mpopup = new OnlineSzamlaMutatPopup(dbclient, navlekertlist);
                            mpopup.Owner = Application.Current.MainWindow;
                            mpopup.WindowTitle = "Nav online számlák";
                            // When the review popup closes, SzamlaMutatPopup_Closed reloads every
                            // grid.
                            mpopup.Closed += SzamlaMutatPopup_Closed;
                            mpopup.ShowDialog();

                        }
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt a számlák letöltése közben!" + Environment.NewLine + err, "Hiba", MessageBoxButton.OK, MessageBoxImage.Hand);

                    }


                }
            }
        }

        /// <summary>
        /// Reloads from scratch with a null argument, so rows stored from the review popup appear
        /// and the first KATAVall becomes current.
        /// </summary>
        private void SzamlaMutatPopup_Closed(object sender, EventArgs e)
        {
            OnlineSzamlaMutatPopup dvp = sender as OnlineSzamlaMutatPopup;
            if (dvp != null)
            {
                dvp.Closed -= SzamlaMutatPopup_Closed;
                LoadDataToGrid(null);
            }

        }

        /// <summary>
        /// Downloads the INBOUND invoice digest for the date range and passes each entry to
        /// EgyNavInvFeldolgoz, page by page, inside a cancellable progress dialog. The client is
        /// configured from the company record's credentials and prgvar settings. ret is combined
        /// with &amp;= across every invoice and page request, so one failure makes the result false
        /// while processing goes on. The per-invoice error texts are joined into err. Any exception
        /// ends the method with false and its message in err.
        /// </summary>
        public bool NavonlineDigest(DateTime kezddat, DateTime vegdat, ref string err)
        {
            try
            {
                navlekertlist.Clear();
                Bceg bc = dbclient.GetBcegAdatForList();
                EditableBcegRecord ac = new EditableBcegRecord(dbclient, bc);
                bool ret = true;
                navonline.onlineinvoice oi = new navonline.onlineinvoice();
                oi.baseurl = prgvar.GetNavonlineurl(false);
                oi.username = ac.NavUserNev;
                oi.password = ac.NavJelszo;
                oi.key = ac.NavKulcs;
                oi.keyexch = ac.NavCsKulcs;
                // SafeSubstring(0, 8) keeps only the first eight characters of CegAdoszam.
                oi.taxnumber = (ac.CegAdoszam).SafeSubstring(0, 8);
                oi.softwareId = prgvar.NavsoftwareId;
                oi.softwareName = prgvar.NavsoftwareName;
                oi.softwareDevContact = prgvar.NavsoftwareDevContact;
                oi.softwareDevName = prgvar.NavsoftwareDevName;
                oi.softwareMainVersion = prgvar.NavMainPrgver;
                oi.softwareOperation = prgvar.NavsoftwareOperation;
                bool bbreak = false;
                string errx = string.Empty;

                // Page 1 is requested first; its availablePage says whether more pages exist.
                if (oi.GetDigest(1, kezddat, vegdat, "INBOUND"))
                {
                    int jx = 0;
                    // Counts the entries on page 1 to get the progress denominator jx.
                    foreach (navonline.QueryInvoiceDigestResponseInvoiceDigestResultInvoiceDigest invoice in oi.digest.invoiceDigestResult.invoiceDigest)
                    {
                        jx += 1;
                    }
                    // The worker lambda updates this method's ret and errx through closure, so its
                    // results are read after Execute returns.
                    var workerResult = berdotnet.ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Letöltés", (bw, we) =>
                    {
                        int nx = 0;
                        string err0 = string.Empty;
                        foreach (navonline.QueryInvoiceDigestResponseInvoiceDigestResultInvoiceDigest invoice in oi.digest.invoiceDigestResult.invoiceDigest)
                        {
                            err0 = string.Empty;
                            ret &= EgyNavInvFeldolgoz(oi, invoice.invoiceNumber, invoice.supplierTaxNumber, invoice.supplierName, invoice.transactionId, ref err0);
                            nx += 1;
                            errx += err0;
                            // Progress is integer percent: with jx = 40, after 10 invoices 100 *
                            // 10 / 40 = 25. A true return from ReportWithCancellationCheck ends
                            // the loop over the current page.
                            if (berdotnet.ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, Convert.ToInt32(100 * nx / jx), "Feldolgozás {0}/{1}...", nx, jx))
                            {
                                bbreak = true;
                                break;
                            }
                        }
                    }, 
                    new berdotnet.ProgressDialog.ProgressDialogSettings(showCancelButton: true, isCancelable: true, showTimeRemaining: false));


                    if (oi.digest.invoiceDigestResult.availablePage > 1)
                    {
                        // The upper bound is read from oi.digest on each pass, and that object is
                        // refreshed by each GetDigest call below.
                        for (int i = 2; i <= oi.digest.invoiceDigestResult.availablePage; i++)
                        {
                            // The loops below read oi.digest after this call, so they count and
                            // process the entries of page i.
                            ret &= oi.GetDigest(i, kezddat, vegdat, "INBOUND");
                            int nx0 = 0;
                            foreach (navonline.QueryInvoiceDigestResponseInvoiceDigestResultInvoiceDigest invoice in oi.digest.invoiceDigestResult.invoiceDigest)
                            {
                                nx0 += 1;
                            }
                            var workerResult1 = berdotnet.ProgressDialog.ProgressDialog.Execute(Application.Current.MainWindow, "Letöltés", (bw, we) =>
                            {
                                int nx = 0;
                                string err0 = string.Empty;
                                foreach (navonline.QueryInvoiceDigestResponseInvoiceDigestResultInvoiceDigest invoice in oi.digest.invoiceDigestResult.invoiceDigest)
                                {
                                    err0 = string.Empty;
                                    ret &= EgyNavInvFeldolgoz(oi, invoice.invoiceNumber, invoice.supplierTaxNumber, invoice.supplierName, invoice.transactionId, ref err0);
                                    nx += 1;
                                    errx += err0;
                                    if (berdotnet.ProgressDialog.ProgressDialog.ReportWithCancellationCheck(bw, we, Convert.ToInt32(100 * nx / nx0), "Feldolgozás {0}/{1}...", nx, nx0))
                                    {
                                        bbreak = true;
                                        break;
                                    }
                                }
                            }, 
                            new berdotnet.ProgressDialog.ProgressDialogSettings(showCancelButton: true, isCancelable: true, showTimeRemaining: false));
                        }
                    }
                    
                    // Receives the joined per-invoice messages; it may be non-empty even when
                    // every call returned true.
                    err = errx;
                    
                    
                }
                else
                {
                    err = "A megadott adatokkal nem lehet kapcsolatot kiépíteni a NAV szerveréhez!";
                    ret = false;
                }

                return ret;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return (false);
            }
        }

        /// <summary>
        /// Processes one digest entry. It skips the entry, returning true, when KATANavSzamlaExists
        /// finds trid and bszam and sets mic to 0, or when SzamlaszamExists(asz, bszam) is true.
        /// Otherwise it downloads the invoice and records trid and bszam with its
        /// smallBusinessIndicator if that pair is not stored yet. Only invoices whose indicator is
        /// true are turned into OnlineSzamlaAdatok and added to navlekertlist. A failed GetInv
        /// returns false with a connection message.
        /// </summary>
        public bool EgyNavInvFeldolgoz(navonline.onlineinvoice oi, string bszam, string asz, string kiallitonev, string trid, ref string err)
        {
            try
            {
                err = string.Empty;
                bool ret = true;
                short mic = 0;
                if (dbclient.KATANavSzamlaExists(trid, bszam, ref mic))
                {
                    if (mic == 0) { return (ret); }
                }
                if (dbclient.SzamlaszamExists(asz, bszam))
                {
                    return (ret);
                }

                // Both results are cleared before the call, because the branches below go by which
                // one is non-null; without this, data from the previous invoice could be processed
                // again.
                oi.InvoiceData30 = null;
                oi.InvoiceData = null;
                if (oi.GetInv(bszam, asz))
                {
                    if (oi.InvoiceData != null)
                    {
                        // Only a first main item whose runtime type is named "InvoiceType" is
                        // handled; anything else adds nothing and still returns true.
                        if (oi.InvoiceData.invoiceMain.Items.Length > 0 && oi.InvoiceData.invoiceMain.Items[0].GetType().Name == "InvoiceType")
                        {
                            navonline.InvoiceType x1 = oi.InvoiceData.invoiceMain.Items[0] as navonline.InvoiceType;

                            KATANAVSzamla knx = new KATANAVSzamla()
                            {
                                transactionid = trid,
                                invoicenumber = bszam,
                                smallbusiness = x1.invoiceHead.invoiceDetail.smallBusinessIndicator ? (short)1 : (short)0
                            };

                            // Checked again so that the pair is inserted only once; the
                            // KATANAVSzamlaMuv call uses operation code 0.
                            if (!dbclient.KATANavSzamlaExists(knx.transactionid, knx.invoicenumber, ref mic))
                            {
                                dbclient.KATANAVSzamlaMuv(knx, 0, ref err);
                            }
                            // Invoices whose smallBusinessIndicator is false have been recorded
                            // above but are not offered for import.
                            if (!x1.invoiceHead.invoiceDetail.smallBusinessIndicator) { return (ret); }
                            
                            OnlineSzamlaAdatok usladat = new OnlineSzamlaAdatok();
                            usladat.Keszpenzes = false;
                            usladat.Cim = new cimtipus();
                            // The supplier address is copied field by field according to its
                            // concrete type: the simple form fills only country, postal code, city
                            // and additionalAddressDetail.
                            if (x1.invoiceHead.supplierInfo.supplierAddress.Item != null)
                            {
                                if (x1.invoiceHead.supplierInfo.supplierAddress.Item.GetType().Name == "SimpleAddressType")
                                {
                                    navonline.SimpleAddressType c1 = x1.invoiceHead.supplierInfo.supplierAddress.Item as navonline.SimpleAddressType;

                                    usladat.Cim.OrszagKod = c1.countryCode;
                                    usladat.Cim.Irszam = c1.postalCode;
                                    usladat.Cim.Telepules = c1.city;
                                    usladat.Cim.Kozterulet = c1.additionalAddressDetail;
                                }
                                else if (x1.invoiceHead.supplierInfo.supplierAddress.Item.GetType().Name == "DetailedAddressType")
                                {
                                    navonline.DetailedAddressType c1 = x1.invoiceHead.supplierInfo.supplierAddress.Item as navonline.DetailedAddressType;
                                    usladat.Cim.OrszagKod = c1.countryCode;
                                    usladat.Cim.Irszam = c1.postalCode;
                                    usladat.Cim.Telepules = c1.city;
                                    usladat.Cim.Kozterulet = c1.streetName;
                                    usladat.Cim.KozteruletJelleg = c1.publicPlaceCategory;
                                    usladat.Cim.Hazszam = c1.number;
                                    usladat.Cim.Epulet = c1.building;
                                    usladat.Cim.Lepcsohaz = c1.staircase;
                                    usladat.Cim.Emelet = c1.floor;
                                    usladat.Cim.Ajto = c1.door;
                                }
                            }

                            
                            // Concatenates the digest's supplier tax number with vatCode and
                            // countyCode, treating a null part as empty. Example: "12345678", "2"
                            // and "41" give "12345678241".
                            usladat.Adoszam = asz + (x1.invoiceHead.supplierInfo.supplierTaxNumber.vatCode != null ? x1.invoiceHead.supplierInfo.supplierTaxNumber.vatCode : string.Empty)
                                + (x1.invoiceHead.supplierInfo.supplierTaxNumber.countyCode != null ? x1.invoiceHead.supplierInfo.supplierTaxNumber.countyCode : string.Empty);
                            
                            usladat.CegNev = kiallitonev;
                            usladat.SzamlaKiallDat = oi.InvoiceData.invoiceIssueDate;
                            // Falls back to the issue date when paymentDate is empty or
                            // whitespace.
                            usladat.FizHatarido = !string.IsNullOrWhiteSpace(x1.invoiceHead.invoiceDetail.paymentDate) ? Convert.ToDateTime(x1.invoiceHead.invoiceDetail.paymentDate) : usladat.SzamlaKiallDat;
                            usladat.Szamlaszam = bszam;
                            // Brutto is 0 when summaryGrossData is missing. Netto is taken from
                            // the first summary item only for the NORMAL invoice category and is 0
                            // for other categories.
                            usladat.Brutto = x1.invoiceSummary.summaryGrossData != null ? x1.invoiceSummary.summaryGrossData.invoiceGrossAmountHUF : 0;
                            usladat.Netto = x1.invoiceHead.invoiceDetail.invoiceCategory == navonline.InvoiceCategoryType.NORMAL ? (x1.invoiceSummary.Items[0] as navonline.SummaryNormalType).invoiceNetAmountHUF : 0;
                            // paymentMethod is read only when the raw XML contains that element
                            // name, so an absent element does not yield the enum's default value;
                            // otherwise Keszpenzes stays false.
                            if (oi.Invoicexml.Contains("paymentMethod"))
                            {
                                usladat.Keszpenzes = x1.invoiceHead.invoiceDetail.paymentMethod == navonline.PaymentMethodType.CASH;
                            }
                            navlekertlist.Add(usladat);

                        }

                    }
                    else if (oi.InvoiceData30 != null)
                    {
                        // Same mapping as the branch above, written against the navonline30 types.
                        if (oi.InvoiceData30.invoiceMain.Items.Length > 0 && oi.InvoiceData30.invoiceMain.Items[0].GetType().Name == "InvoiceType")
                        {
                            navonline30.InvoiceType x1 = oi.InvoiceData30.invoiceMain.Items[0] as navonline30.InvoiceType;

                            KATANAVSzamla knx = new KATANAVSzamla()
                            {
                                transactionid = trid,
                                invoicenumber = bszam,
                                smallbusiness = x1.invoiceHead.invoiceDetail.smallBusinessIndicator ? (short)1 : (short)0
                            };

                            if (!dbclient.KATANavSzamlaExists(knx.transactionid, knx.invoicenumber, ref mic))
                            {
                                dbclient.KATANAVSzamlaMuv(knx, 0, ref err);
                            }
                            if (!x1.invoiceHead.invoiceDetail.smallBusinessIndicator) { return (ret); }
                            
                            OnlineSzamlaAdatok usladat = new OnlineSzamlaAdatok();
                            usladat.Keszpenzes = false;
                            usladat.Cim = new cimtipus();
       
                            // Only the simple and detailed address types are copied; any other
                            // type leaves Cim with its initial values.
                            if (x1.invoiceHead.supplierInfo.supplierAddress.Item.GetType().Name == "SimpleAddressType")
                            {
                                navonline30.SimpleAddressType c1 = x1.invoiceHead.supplierInfo.supplierAddress.Item as navonline30.SimpleAddressType;

                                usladat.Cim.OrszagKod = c1.countryCode;
                                usladat.Cim.Irszam = c1.postalCode;
                                usladat.Cim.Telepules = c1.city;
                                usladat.Cim.Kozterulet = c1.additionalAddressDetail;
                            }
                            else if (x1.invoiceHead.supplierInfo.supplierAddress.Item.GetType().Name == "DetailedAddressType")
                            {
                                navonline30.DetailedAddressType c1 = x1.invoiceHead.supplierInfo.supplierAddress.Item as navonline30.DetailedAddressType;
                                usladat.Cim.OrszagKod = c1.countryCode;
                                usladat.Cim.Irszam = c1.postalCode;
                                usladat.Cim.Telepules = c1.city;
                                usladat.Cim.Kozterulet = c1.streetName;
                                usladat.Cim.KozteruletJelleg = c1.publicPlaceCategory;
                                usladat.Cim.Hazszam = c1.number;
                                usladat.Cim.Epulet = c1.building;
                                usladat.Cim.Lepcsohaz = c1.staircase;
                                usladat.Cim.Emelet = c1.floor;
                                usladat.Cim.Ajto = c1.door;
                            }


                            usladat.Adoszam = asz + (x1.invoiceHead.supplierInfo.supplierTaxNumber.vatCode != null ? x1.invoiceHead.supplierInfo.supplierTaxNumber.vatCode : string.Empty)
                                + (x1.invoiceHead.supplierInfo.supplierTaxNumber.countyCode != null ? x1.invoiceHead.supplierInfo.supplierTaxNumber.countyCode : string.Empty);

                            usladat.CegNev = kiallitonev;
                            usladat.SzamlaKiallDat = oi.InvoiceData30.invoiceIssueDate;
                            usladat.FizHatarido = !string.IsNullOrWhiteSpace(x1.invoiceHead.invoiceDetail.paymentDate) ? Convert.ToDateTime(x1.invoiceHead.invoiceDetail.paymentDate) : usladat.SzamlaKiallDat;
                            usladat.Szamlaszam = bszam;
                            usladat.Brutto = x1.invoiceSummary.summaryGrossData != null ? x1.invoiceSummary.summaryGrossData.invoiceGrossAmountHUF : 0;
                            usladat.Netto = x1.invoiceHead.invoiceDetail.invoiceCategory == navonline30.InvoiceCategoryType.NORMAL ? (x1.invoiceSummary.Items[0] as navonline30.SummaryNormalType).invoiceNetAmountHUF : 0;
                            if (oi.Invoicexml.Contains("paymentMethod"))
                            {
                                usladat.Keszpenzes = x1.invoiceHead.invoiceDetail.paymentMethod == navonline30.PaymentMethodType.CASH;
                            }
                            navlekertlist.Add(usladat);

                        }

                    }   

                }
                else
                {
                    err = "A megadott adatokkal nem lehet kapcsolatot kiépíteni a NAV szerveréhez!";
                    ret = false;
                }

                return ret;
            }
            catch (Exception ex)
            {
                // The invoice number and a newline are appended so that the text NavonlineDigest
                // joins shows one failing invoice per line.
                err = ex.Message + " " + bszam + Environment.NewLine;
                return false;
            }

        }

        /// <summary>
        /// Lets the user pick list options and KATAVall rows in KataListaPopup, which is given the
        /// whole m_KATAValls. The VallIds of rows with VallKijelolt set are collected. The user
        /// then confirms a file name, which defaults to ListaDirCeg plus a fixed prefix, today's
        /// date formatted as yyyyMMdd and ".pdf". Either dialog closing without true ends the
        /// method without writing anything.
        /// </summary>
        private void ListaButton_Click(object sender, RoutedEventArgs e)
        {
            KataListaPopup lpopup = new KataListaPopup(dbclient, m_KATAValls);
            lpopup.WindowTitle = "Kisadózó vállalkozások lista";
            lpopup.Owner = Window.GetWindow(this);
            bool? result = lpopup.ShowDialog();
            if (result == true)
            {
                List<int> listazandok = lpopup.KATAValls.Where(k => k.VallKijelolt == true).Select(k => k.VallId).ToList();

                string FileNev = prgvar.ListaDirCeg + "Kisadózó vállalkozások_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf";
                ListaNevBeker fb = new ListaNevBeker(FileNev);
                fb.Owner = Window.GetWindow(this);
                fb.WindowTitle = "Kisadózó vállalkozások lista";
                result = fb.ShowDialog();
                if (result == true)
                {
                    bool Megjelenit = fb.Megjelenit;
                    FileNev = fb.FileNev;
                    PdfListaIr(FileNev, Megjelenit, lpopup.ListaFajta, lpopup.Ev, lpopup.Honap, lpopup.KijeloltVall, listazandok, lpopup.NullaIsKell);

                }
            }
        }
        /// <summary>
        /// Fetches list rows with KataListaAdatLevalogat and writes them through
        /// BerPdf.KataListaIr. An empty result counts as a failure and shows the error message with
        /// an empty err. On success the PDF is either opened with prgvar.PdfView or reported as
        /// created, depending on Megjelenit.
        /// </summary>
        private void PdfListaIr(string FileNev, bool Megjelenit, short listafajta, short ev, short honap, short kijeloltvall, List<int> listazandok, bool nullaiskell)
        {

            BerPdf pdfx = new BerPdf(FileNev, dbclient);
            string err = string.Empty;
            bool ret = true;
            List<KATAListaAdat> ujlist = dbclient.KataListaAdatLevalogat(ev, honap, listafajta, kijeloltvall,  listazandok, nullaiskell);
            if (ujlist.Count > 0)
            {
                ret = pdfx.KataListaIr(ujlist, ev, honap, listafajta, kijeloltvall, ref err);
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

        #endregion        
    }
}
