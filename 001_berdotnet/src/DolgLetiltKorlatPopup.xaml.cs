/*
 * Shows, in a dialog, the records that `dbclient` returns for one `m_DolgKod` and `m_LetiltAzon`
 * pair, and lets the user add, edit and delete them. The records are wrapped as
 * `EditableDolgLetiltKorlatRecord` objects in one observable collection, which the grid sees
 * through its default collection view. Add and edit open a `DolgLetiltKorlatRogzitPopup` modally,
 * and a shared `Closed` handler folds a successful result back into the list. Delete asks for
 * confirmation, and asks again when the provider reports related `Szfej` entries. After a
 * successful delete it marks and saves each of those entries. The view's current item is what edit
 * and delete act on and what `LetiltKorlatRecord` mirrors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace berdotnet
{
    // Dolg Letiltási Korlátozás figyelmen kívül hagyás
    public partial class DolgLetiltKorlatPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the property setters and handlers so that bindings against this window, its
        /// own `DataContext`, pick up new values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing list for the grid. It is created once in the constructor, cleared and refilled
        /// by `LoadDataToGrid`, appended to after an add and shrunk by delete; `VanLetiltKorlat`
        /// reads its count.
        /// </summary>
        private ObservableCollection<EditableDolgLetiltKorlatRecord> m_LetiltKorlats;

        /// <summary>
        /// Default view over `m_LetiltKorlats`; its `CurrentItem` is the record that edit and
        /// delete operate on.
        /// </summary>
        private ICollectionView m_LetiltKorlatsView = null;
        private EditableDolgLetiltKorlatRecord m_LetiltKorlatRecord = null;

        /// <summary>
        /// Passed to the provider query and to the constructor of each newly added record, so new
        /// records belong to the same pair.
        /// </summary>
        private int m_DolgKod;
        private int m_LetiltAzon;
        private string m_WindowTitle = "";

        private berdataprovider dbclient = null;
        public DolgLetiltKorlatPopup(berdataprovider DBClient, int dolgkod, int letiltazon)
        {
            InitializeComponent();
            this.DataContext = this;

            dbclient = DBClient;

            // Must exist before `LoadDataToGrid` runs, because that method starts by clearing it.
            m_LetiltKorlats = new ObservableCollection<EditableDolgLetiltKorlatRecord>();

            m_DolgKod = dolgkod;
            m_LetiltAzon = letiltazon;

            // A null current record means the first row becomes current.
            LoadDataToGrid(m_DolgKod, m_LetiltAzon, null);
        }

        // Letiltás korlátozás figyelmen kívül hagyások adatai
        public ICollectionView LetiltKorlatRecords
        {
            get { return m_LetiltKorlatsView; }
            set
            {
                m_LetiltKorlatsView = value;
                // `VanLetiltKorlat` is raised here too, since a new view is assigned right after
                // the list has been refilled.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltKorlatRecords"));
                    PropertyChanged(this, new PropertyChangedEventArgs("VanLetiltKorlat"));
                }
            }
        }

        public bool VanLetiltKorlat
        {
            get
            {
                // Drives whatever depends on the list being non-empty; after the last record is
                // deleted the count is 0, so this returns false.
                if (m_LetiltKorlats == null) return false;
                else return m_LetiltKorlats.Count > 0;
            }
        }

        public EditableDolgLetiltKorlatRecord LetiltKorlatRecord
        {
            get { return m_LetiltKorlatRecord; }
            set
            {
                // Reference comparison avoids raising a change event when selection handling
                // reassigns the same record.
                if (m_LetiltKorlatRecord == value) return;
                m_LetiltKorlatRecord = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LetiltKorlatRecord"));
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from the provider and positions the view. A null `aktrec` selects the
        /// first row. Otherwise the row is matched by `LetiltKorlatAzon` and not by reference,
        /// because every row is a freshly built wrapper. Without a match the first row is used.
        /// </summary>
        private void LoadDataToGrid(int DolgKod, int LetiltAzon, EditableDolgLetiltKorlatRecord aktrec)
        {
            m_LetiltKorlats.Clear();

            List<DolgLetiltKorlat> r = dbclient.GetDolgLetiltKorlatForDolgLetilt(DolgKod, LetiltAzon);

            foreach (DolgLetiltKorlat dolgletiltkorlat in r)
            {
                EditableDolgLetiltKorlatRecord temprec = new EditableDolgLetiltKorlatRecord(dbclient, dolgletiltkorlat);
                m_LetiltKorlats.Add(temprec);
            }

            // `GetDefaultView` returns the same view for the same collection, but assigning it
            // through the property still raises the change notifications.
            LetiltKorlatRecords = CollectionViewSource.GetDefaultView(m_LetiltKorlats);
            LetiltKorlatRecords.Refresh();

            // On an empty list `MoveCurrentToFirst` leaves the view with no current item, so
            // `CurrentItem` is null.
            if (aktrec == null)
                LetiltKorlatRecords.MoveCurrentToFirst();
            else
            {
                bool mozgat = false;
                foreach (EditableDolgLetiltKorlatRecord rec in LetiltKorlatRecords)
                {
                    if (rec.LetiltKorlatAzon == aktrec.LetiltKorlatAzon)
                    {
                        LetiltKorlatRecords.MoveCurrentTo(rec);
                        mozgat = true;
                        break;
                    }
                }
                if (!mozgat) LetiltKorlatRecords.MoveCurrentToFirst();
            }
        }

        public string WindowTitle
        {
            get { return m_WindowTitle; }
            set
            {
                m_WindowTitle = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("WindowTitle"));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Dragging with the left button anywhere on the window moves it.
            this.MouseLeftButtonDown += delegate { this.DragMove(); };
        }

        private void BezarButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds a fresh record for the current pair and flags it as new. The child then chooses
        /// an insert, and the close handler knows to append it to the list. `ShowDialog` blocks
        /// until the child closes, and the `Closed` handler runs before it returns.
        /// </summary>
        private void UjLetiltKorlatButton_Click(object sender, RoutedEventArgs e)
        {
            // Letiltás korlátozás figyelmen kívül hagyás
            DolgLetiltKorlatRogzitPopup popup = new DolgLetiltKorlatRogzitPopup(dbclient, new EditableDolgLetiltKorlatRecord(dbclient, m_DolgKod, m_LetiltAzon));
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Új Korlátozás nélkül végrehajtás alá vonható jövedelem figyelmen kívül hagyása";
            popup.DolgLetiltKorlatRecord.UjLetiltKorlat = true;

            popup.Closed += new EventHandler(DolgLetiltKorlatRogzitPopup_Closed);
            popup.ShowDialog();
        }

        /// <summary>
        /// Acts only when the child closed with `DialogResult` true. A new record's `Record` is
        /// wrapped again and appended, then made current. An edited record is already the object in
        /// the list, so refreshing the view is enough to redisplay its changed values.
        /// </summary>
        private void DolgLetiltKorlatRogzitPopup_Closed(object sender, EventArgs e)
        {
            DolgLetiltKorlatRogzitPopup popup = sender as DolgLetiltKorlatRogzitPopup;
            if (popup != null)
            {
                // Each popup subscribes once, so the handler is detached as soon as it fires.
                popup.Closed -= new EventHandler(DolgLetiltKorlatRogzitPopup_Closed);

                if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                {
                    // Sikeres volt a rögzítés
                    if (popup.DolgLetiltKorlatRecord.UjLetiltKorlat)
                    {
                        EditableDolgLetiltKorlatRecord newrec = new EditableDolgLetiltKorlatRecord(dbclient, popup.DolgLetiltKorlatRecord.Record);
                        m_LetiltKorlats.Add(newrec);
                        LetiltKorlatRecords.MoveCurrentTo(newrec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("LetiltKorlatRecords"));
                            PropertyChanged(this, new PropertyChangedEventArgs("VanLetiltKorlat"));
                        }
                    }
                    else
                    {
                        LetiltKorlatRecords.Refresh();
                    }
                }
            }

        }

        /// <summary>
        /// Passes the view's current object itself, so changes committed in the child apply
        /// directly to the row shown in the grid.
        /// </summary>
        private void ModositButton_Click(object sender, RoutedEventArgs e)
        {
            // Letiltás korlátozás figyelmen kívül hagyás módosítás
            DolgLetiltKorlatRogzitPopup popup = new DolgLetiltKorlatRogzitPopup(dbclient, (EditableDolgLetiltKorlatRecord)m_LetiltKorlatsView.CurrentItem);
            popup.Owner = Window.GetWindow(this);
            popup.WindowTitle = "Korlátozás nélkül végrehajtás alá vonható jövedelem figyelmen kívül hagyásának módosítása";
            popup.DolgLetiltKorlatRecord.UjLetiltKorlat = false;

            popup.Closed += new EventHandler(DolgLetiltKorlatRogzitPopup_Closed);
            popup.ShowDialog();
        }

        private void TorolButton_Click(object sender, RoutedEventArgs e)
        {
            // Letiltás korlátozás figyelmen kívül hagyás törlés
            if (MessageBox.Show("Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                EditableDolgLetiltKorlatRecord letkorrec = (EditableDolgLetiltKorlatRecord)m_LetiltKorlatsView.CurrentItem;

                List<Szfej> szfejek = dbclient.VanSzfejLetiltKorlathoz(letkorrec.Record);

                bool torolhet = true;
                bool hibastorles = false;
                // `Distinct` lists each date once; for example, three entries on two dates yield
                // two comma-separated `yyyy.MM.dd` values in the message.
                var datumok = szfejek.Select(sz => sz.fej_datum).ToList().Distinct();

                // With no related entries, the first confirmation is enough and `torolhat` stays
                // true.
                if (szfejek!=null && szfejek.Count > 0)
                {
                    torolhet = (MessageBox.Show("A letiltás korlátozás nélküli végrehajtásának figyelmen kívül hagyása befolyásolja a következő dátummal készült számfejtéseket:" + Environment.NewLine+
                                datumok.Aggregate("", (current, d) => current + ((current != "" ? "," : "") + d.ToString("yyyy.MM.dd"))) + Environment.NewLine +
                                "Amennyiben törli a figyelmen kívül hagyást, számoltassa át a fenti számfejtéseket."+Environment.NewLine+
                                "Biztos törölni szeretné?", "Kérdés", MessageBoxButton.OKCancel, MessageBoxImage.Question)==MessageBoxResult.OK);
                }

                if (torolhet)
                {
                    string sreturn = string.Empty;
                    // Operation code 2 goes to the provider. On false, `sreturn` carries the text
                    // shown in the error box.
                    if (!dbclient.DolgLetiltKorlatMuv(letkorrec.Record, 2, ref sreturn))
                    {
                        hibastorles = true;
                    }

                    if (!hibastorles)
                    {
                        if (szfejek!=null && szfejek.Count>0)
                        {
                            // Each related entry gets `fej_hibasszamfejt` = 6 and is saved with
                            // code 1. The first failure stops the loop, and entries saved before
                            // it stay saved.
                            foreach(Szfej szf in szfejek)
                            {
                                szf.fej_hibasszamfejt = 6;
                                if (!dbclient.SzfejMuv(szf, 1, ref sreturn))
                                {
                                    hibastorles = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!hibastorles)
                    {
                        // The row leaves the list only when every provider call succeeded.
                        m_LetiltKorlats.Remove(letkorrec);
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs("VanLetiltKorlat"));
                        }
                        LetiltKorlatRecords.Refresh();
                        // Removing the current item moves the view's position, so the bound
                        // selection is re-read from the view.
                        LetiltKorlatRecord = (EditableDolgLetiltKorlatRecord)LetiltKorlatRecords.CurrentItem;
                    }
                    else
                    {
                        MessageBox.Show("Hiba történt törlés közben!"+Environment.NewLine+sreturn, "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        private void KorlatDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps `LetiltKorlatRecord` in step with the view's current item.
            LetiltKorlatRecord = (EditableDolgLetiltKorlatRecord)LetiltKorlatRecords.CurrentItem;
        }
    }
}
